/*
 * Forwards finish_drop to the owning obj_drop_item; without an owner it does nothing.
 */
using UnityEngine;

public class obj_drop_item_evt : MonoBehaviour
{
  public obj_drop_item _owner = null;

  private void finish_drop()
  {
    if (null == _owner) return;
    _owner.finish_drop();
  }
}
