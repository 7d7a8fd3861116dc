/*
 * Callback with no parameters and no return value.
 */
using UnityEngine;

public delegate void query_empty();
