/*
 * Component holding a single query_ui field, null until assigned.
 */
using UnityEngine;


public class UIDragScrollViewSlotFunction : MonoBehaviour
{
	public query_ui						query_void_return_bool = null;
}
