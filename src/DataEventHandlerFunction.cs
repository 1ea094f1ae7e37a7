/*
 * Delegate type for a handler that takes one CEvent and returns nothing.
 */
using UnityEngine;

public delegate void DataEventHandlerFunction( CEvent e );
