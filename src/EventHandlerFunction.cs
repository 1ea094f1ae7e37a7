/*
 * Delegate type for a handler with no arguments and no return value.
 */
using UnityEngine;

public delegate void EventHandlerFunction();
