/*
 * Runs a dropped item through drop, idle and open animations and a timed expiry. finish_drop,
 * which obj_drop_item_evt forwards, starts the countdown in Update. When the countdown runs out,
 * disappear asks mgr_gui to fly a gold or chest marker to the reward HUD and then destroys the
 * object.
 */
using UnityEngine;

public class obj_drop_item : MonoBehaviour
{
  public Animation _animation = null;
  public AnimationClip _clip_idle = null;
  public AnimationClip _clip_drop = null;
  public AnimationClip _clip_open = null;
  public Transform _tm_dummy = null;
  public bool _b_test = false;
  public bool _b_expire = false;
  public float _t_expire = 5.0f;
  private float _t_cur = 0.0f;
  private bool _b_open = false;
  public drop_elem _drop_elem = null;

  void Start() { }

  void Update()
  {
    // Lets the drop be started from the inspector; clearing the flag plays it once per set.
    if (true == _b_test)
    {
      request_drop();
      _b_test = false;
    }

    if (false == _b_expire) return;

    _t_cur += Time.deltaTime;
    // Strict comparison: with _t_expire 5, expiry fires on the first frame the total exceeds 5
    // seconds; with 0 it fires on the next Update that has a positive deltaTime.
    if (_t_expire < _t_cur)
    {
      _t_cur = 0.0f;
      _b_expire = false;
      disappear();
    }
  }

  public void finish_drop()
  {
    request_disappear();

    // idle animation.
    if (null == _clip_idle) return;
    if (null == _animation) return;
    if (false == _animation.GetClip(_clip_idle.name)) return;
    play_ani(_clip_idle.name, WrapMode.Default, 1.0f, 0.2f);
  }

  private void disappear()
  {
    // Without the reward panel, the item is destroyed with no fly-to-target effect.
    if (null != mgr_gui.singleton._pl_hud_reward)
    {
      ui_panel_hud_reward i_panel = mgr_gui.singleton._pl_hud_reward;

      // Coins carry _calc_coin truncated to int; every other type counts as one chest.
      if (drop_elem.e_type._coin == _drop_elem._type)
      {
        mgr_gui.singleton.request_move_to_target(ui_move_to_target.type.gold,
          gameObject.transform, i_panel._ui_gold.transform, (int)_drop_elem._calc_coin, null);
      }
      else
      {
        mgr_gui.singleton.request_move_to_target(ui_move_to_target.type.chest,
          gameObject.transform, i_panel._ui_treasure_chest.transform, 1, null);
      }
    }

    destroy_obj();
  }

  private void destroy_obj()
  {
    Object.DestroyObject(gameObject);
  }

  public void request_drop()
  {
    if (null == _clip_drop) return;
    if (null == _animation) return;
    if (false == _animation.GetClip(_clip_drop.name)) return;
    play_ani(_clip_drop.name, WrapMode.Default, 1.0f, 0.2f);
  }

  public void request_open()
  {
    // _b_open is set only after the checks pass, so a failed open can be retried.
    if (true == _b_open) return;

    if (null == _clip_open) return;
    if (null == _animation) return;
    if (false == _animation.GetClip(_clip_open.name)) return;

    _b_open = true;
    play_ani(_clip_open.name, WrapMode.Default, 1.0f, 0.2f);
  }

  public void request_disappear()
  {
    _b_expire = true;
    _t_cur = 0.0f;
  }

  public void request_force_disappear()
  {
    _b_expire = true;
    // _t_expire stays 0 afterwards, so a later request_disappear also expires at once.
    _t_expire = 0.0f;
    _t_cur = 0.0f;
  }

  private void play_ani(string p_clip_name, WrapMode p_mode, float p_speed, float p_fade_length)
  {
    if (null == _animation) return;

    _animation[p_clip_name].speed = p_speed;
    _animation[p_clip_name].wrapMode = p_mode;
    _animation.CrossFade(p_clip_name, p_fade_length);
  }
}
