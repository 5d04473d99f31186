using System.Collections.Generic;
using UnityEngine;

namespace BrisanoInput
{
	/// <summary>
	/// A component that is offered drag starts by the InputManager while it is registered.
	/// </summary>
	public class InputReceiver : MonoBehaviour
	{
		public void RegisterWithInputManager(int priority)
		{
			InputManager.Register(this, priority);
		}

		public void DeregisterWithInputManager()
		{
			InputManager.Deregister(this);
		}

		/// <summary>
		/// True takes the drag, so that the receivers after this one are not offered it.
		/// </summary>
		public virtual bool DragStart(Vector2 position)
		{
			return false;
		}
	}

	/// <summary>
	/// Offers each drag start to the registered receivers in ascending order of the number they
	/// registered with, until one takes it.
	/// </summary>
	public static class InputManager
	{
		private static readonly List<KeyValuePair<int, InputReceiver>> receivers = new List<KeyValuePair<int, InputReceiver>>();

		public static void Register(InputReceiver receiver, int priority)
		{
			Deregister(receiver);
			int index = receivers.FindIndex(r => r.Key > priority);
			receivers.Insert(index < 0 ? receivers.Count : index, new KeyValuePair<int, InputReceiver>(priority, receiver));
		}

		public static void Deregister(InputReceiver receiver)
		{
			receivers.RemoveAll(r => ReferenceEquals(r.Value, receiver));
		}

		public static bool DragStart(Vector2 position)
		{
			foreach (KeyValuePair<int, InputReceiver> r in receivers.ToArray())
			{
				if (r.Value.DragStart(position))
				{
					return true;
				}
			}
			return false;
		}
	}
}
