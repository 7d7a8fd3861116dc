/*
 * Declares an empty class with no members, state or behaviour.
 */
using UnityEngine;

public class util_dm_url
{
	
}
