/*
 * Once its animation clip stops playing, reports _index through _query_dice and destroys its game
 * object one second later.
 */
using UnityEngine;

public class obj_dice : MonoBehaviour
{
  public Animation _animation = null;
  public AnimationClip _ani_clip = null;
  public bool _active = false;
  public query_p1_int _query_dice = null;
  public int _index = -1;

  void Start() { }

  void Update()
  {
    bool b_check = false;
    if (null != _animation && null != _ani_clip)
    {
      if (false == _animation.IsPlaying(_ani_clip.name))
      {
        b_check = true;
      }
    }

    // _active latches the first finish, so the callback and the destroy run once even though
    // Update keeps running during the delay.
    if (true == b_check && false == _active)
    {
      if (null != _query_dice)
      {
        _query_dice.Invoke(_index);
      }

      Object.DestroyObject(gameObject, 1.0f);
      _active = true;
    }
  }
}
