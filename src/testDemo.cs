/*
 * Declares an input receiver subclass with no members of its own.
 */
using UnityEngine;
using BrisanoInput;

public class testDemo : BrisanoInput.InputReceiver
{
}
