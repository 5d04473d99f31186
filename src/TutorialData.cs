/// <summary>
/// Which of the four tutorial hints (0 to 3) the overlay shows.
/// </summary>
public static class TutorialData
{
	public static int levelTutorial;
}
