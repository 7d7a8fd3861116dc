/*
 * Plays character clips through a legacy Animation component, looking each clip up by an e_anim
 * kind and an index into one of the clip arrays set in the inspector. play_ani and play_ani_imm
 * resolve a clip with get_ani_clip and then start it by name; play_ani_with_clip_name chooses
 * Play, CrossFade or a queued cross-fade and records the clip in _current. The speed, length,
 * finish, pause and stop methods all read _current, so until a clip has been played they do
 * nothing or return defaults. Pausing zeroes a clip's speed and remembers its name in _lst_stop
 * until resume_current_ani or play_ani_imm restores it. A coroutine can also drive a clip on real
 * time, so it still moves when Time.timeScale is 0.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class obj_anim : MonoBehaviour
{
	/// <summary>
	/// Legacy Animation component that holds the clips; the play, pause and existence methods
	/// return early or report failure while it is null.
	/// </summary>
	public Animation _animation;

	public AnimationClip[] _idle;

	public AnimationClip[] _stand;

	public AnimationClip[] _run;

	public AnimationClip[] _back;

	public AnimationClip[] _left;

	public AnimationClip[] _right;

	public AnimationClip[] _skill_casting;

	public AnimationClip[] _skill_ready;

	public AnimationClip[] _skill_loop;

	public AnimationClip[] _skill_action;

	public AnimationClip[] _skill_base;

	public AnimationClip[] _skill_base_enemy;

	public AnimationClip[] _beaten;

	public AnimationClip[] _critical;

	public AnimationClip[] _knockdown;

	public AnimationClip[] _knockback;

	public AnimationClip[] _stun;

	public AnimationClip[] _dead;

	public AnimationClip[] _regen;

	public AnimationClip[] _blind;

	public AnimationClip[] _silence;

	public AnimationClip[] _petrify;

	public AnimationClip[] _electricshock;

	/// <summary>
	/// Index chosen by the last play_ani_rand call, so callers can see which variant played; it is
	/// 0 for kinds that are not randomised.
	/// </summary>
	public int _idx_rnd;

	public AnimationClip[] _trap_ready;

	public AnimationClip[] _trap_loop;

	public AnimationClip[] _trap_loop_move;

	public AnimationClip[] _trap_action;

	public AnimationClip[] _block;

	public AnimationClip[] _evasion;

	public AnimationClip[] _posture;

	public AnimationClip[] _respawn;

	public AnimationClip[] _appearance;

	/// <summary>
	/// Clip last started, set by play_ani_with_clip_name and play_ani_imm and read by the speed,
	/// length, finish, pause and stop methods.
	/// </summary>
	public AnimationClip _current;

	/// <summary>
	/// play_ani__inner resets this to -1 on every call and sets it again only when a new clip
	/// actually starts.
	/// </summary>
	public int _cur_ani_idx = -1;

	/// <summary>
	/// Kind of the last play_ani request, recorded even when that request fails.
	/// </summary>
	public e_anim _cur_e_ani = e_anim._e_invalid;

	private float _ani_speed_backup_for_resume;

	/// <summary>
	/// Names of clips paused by pause_current_ani; reset_stop_list puts each back to speed 1 and
	/// empties the list.
	/// </summary>
	private List<string> _lst_stop = new List<string>();

	/// <summary>
	/// Cross-fade duration used by play_ani_with_clip_name for its fade modes, whatever fade length
	/// the caller passed.
	/// </summary>
	public float _t_fade_len = 0.3f;

	private float _fade_len;

	/// <summary>
	/// Play mode for play_ani_with_clip_name: 0 Play, 1 CrossFade, 2 to 4 CrossFadeQueued variants;
	/// any fade length above 0.001 forces mode 1.
	/// </summary>
	public int _fade_queue;

	[HideInInspector]
	public bool _b_enemy_base_skill;

	/// <summary>
	/// Loop condition of play_no_use_timescale; clearing it ends the coroutine on its next pass.
	/// </summary>
	public bool _b_no_use_timescale;

	/// <summary>
	/// When set, real-time playback starts again from zero at the end of the clip instead of
	/// stopping.
	/// </summary>
	public bool _b_loop_no_use_ts;

	private void Start()
	{
	}

	public Animation get_animation()
	{
		return _animation;
	}

	/// <summary>
	/// Returns true only when a different clip was started. Asking for the clip already in _current
	/// returns false and restarts it only if it is no longer playing, so repeated calls do not
	/// reset a running clip. A clip the Animation component does not hold also returns false and
	/// leaves _current unchanged.
	/// </summary>
	private bool play_ani__inner(e_anim p_anim, int p_idx, WrapMode p_mode, float p_speed, float p_blend)
	{
		// Cleared first so that any failed request leaves the index at -1.
		_cur_ani_idx = -1;
		_cur_e_ani = p_anim;
		if (null == _animation)
		{
			return false;
		}
		AnimationClip animationClip = get_ani_clip(p_anim, p_idx);
		if (null == animationClip)
		{
			return false;
		}
		if (animationClip == _current)
		{
			if (!_animation.IsPlaying(animationClip.name))
			{
				play_ani_with_clip_name(_current.name, p_mode, p_speed, p_blend);
			}
			return false;
		}
		// The clip must also be registered on the Animation component, since playback looks the
		// state up by clip name.
		if (!_animation.GetClip(animationClip.name))
		{
			return false;
		}
		_cur_ani_idx = p_idx;
		_cur_e_ani = p_anim;
		_current = animationClip;
		_fade_len = p_blend;
		play_ani_with_clip_name(_current.name, p_mode, p_speed, p_blend);
		return true;
	}

	/// <summary>
	/// Uses the blackboard's default blend when that singleton exists and 0.3 otherwise.
	/// </summary>
	public bool play_ani(e_anim p_anim, int p_idx, WrapMode p_mode, float p_speed)
	{
		float blend = 0.3f;
		if (mgr_blackboard.singleton != null)
		{
			blend = mgr_blackboard.singleton._t_def_ani_blend;
		}
		return play_ani__inner(p_anim, p_idx, p_mode, p_speed, blend);
	}

	public bool play_ani(e_anim p_anim, int p_idx, WrapMode p_mode, float p_speed, float p_blend)
	{
		return play_ani__inner(p_anim, p_idx, p_mode, p_speed, p_blend);
	}

	/// <summary>
	/// Picks a random index for the idle, attack and action kinds and plays it; stand, run and all
	/// other kinds play index 0. It returns without playing when the chosen array is empty.
	/// </summary>
	public void play_ani_rand(e_anim p_anim, WrapMode p_mode, float p_speed, float p_blend)
	{
		if (null == _animation)
		{
			return;
		}
		_idx_rnd = 0;
		int num = 0;
		if (p_anim != e_anim._e_stand)
		{
			if (p_anim != e_anim._e_run)
			{
				if (p_anim == e_anim._e_idle)
				{
					if (_idle.Length == 0)
					{
						return;
					}
					num = Random.Range(0, _idle.Length);
				}
				else if (p_anim == e_anim._e_attack)
				{
					if (_b_enemy_base_skill)
					{
						if (_skill_base_enemy.Length == 0)
						{
							return;
						}
						num = Random.Range(0, _skill_base_enemy.Length);
					}
					else
					{
						if (_skill_base.Length == 0)
						{
							return;
						}
						num = Random.Range(0, _skill_base.Length);
					}
				}
				else if (p_anim != e_anim._e_beaten && p_anim == e_anim._e_action)
				{
					if (_skill_action.Length == 0)
					{
						return;
					}
					num = Random.Range(0, _skill_action.Length);
					// A roll of 2 becomes 0, so with three action clips index 0 is chosen two
					// times in three and index 2 never.
					if (num == 2)
					{
						num = 0;
					}
				}
			}
		}
		_idx_rnd = num;
		play_ani(p_anim, num, p_mode, p_speed, p_blend);
	}

	/// <summary>
	/// Bounds-checked counterpart of get_ani_clip. It is true only when the index is in range, the
	/// slot holds a clip and the Animation component has a clip by that name. Kinds without a
	/// branch here, such as appearance, leave the clip null and return false.
	/// </summary>
	public bool is_exist_ani(e_anim p_anim, int p_idx)
	{
		if (null == _animation)
		{
			return false;
		}
		AnimationClip animationClip = null;
		if (p_idx < 0)
		{
			return false;
		}
		if (p_anim == e_anim._e_stand)
		{
			if (_stand.Length <= p_idx)
			{
				return false;
			}
			animationClip = _stand[p_idx];
		}
		else if (p_anim == e_anim._e_idle)
		{
			if (_idle.Length <= p_idx)
			{
				return false;
			}
			animationClip = _idle[p_idx];
		}
		else if (p_anim == e_anim._e_run)
		{
			if (_run.Length <= p_idx)
			{
				return false;
			}
			animationClip = _run[p_idx];
		}
		else if (p_anim == e_anim._e_back)
		{
			if (_back.Length <= p_idx)
			{
				return false;
			}
			animationClip = _back[p_idx];
		}
		else if (p_anim == e_anim._e_attack)
		{
			if (_b_enemy_base_skill)
			{
				if (p_idx < 0 || _skill_base_enemy.Length <= p_idx)
				{
					return false;
				}
				animationClip = _skill_base_enemy[p_idx];
			}
			else
			{
				if (p_idx < 0 || _skill_base.Length <= p_idx)
				{
					return false;
				}
				animationClip = _skill_base[p_idx];
			}
		}
		else if (p_anim == e_anim._e_action)
		{
			if (_skill_action.Length <= p_idx)
			{
				return false;
			}
			animationClip = _skill_action[p_idx];
		}
		else if (p_anim == e_anim._e_beaten)
		{
			if (_beaten.Length <= p_idx)
			{
				return false;
			}
			animationClip = _beaten[p_idx];
		}
		else if (p_anim == e_anim._e_knockback)
		{
			if (_knockback.Length <= p_idx)
			{
				return false;
			}
			animationClip = _knockback[p_idx];
		}
		else if (p_anim == e_anim._e_knockdown)
		{
			if (_knockdown.Length <= p_idx)
			{
				return false;
			}
			animationClip = _knockdown[p_idx];
		}
		else if (p_anim == e_anim._e_dead)
		{
			if (_dead.Length <= p_idx)
			{
				return false;
			}
			animationClip = _dead[p_idx];
		}
		else if (p_anim == e_anim._e_posture)
		{
			if (_posture.Length <= p_idx)
			{
				return false;
			}
			animationClip = _posture[p_idx];
		}
		else if (p_anim == e_anim._e_respawn)
		{
			if (_respawn.Length <= p_idx)
			{
				return false;
			}
			animationClip = _respawn[p_idx];
		}
		else if (p_anim == e_anim._e_blind)
		{
			if (_blind.Length <= p_idx)
			{
				return false;
			}
			animationClip = _blind[p_idx];
		}
		else if (p_anim == e_anim._e_silence)
		{
			if (_silence.Length <= p_idx)
			{
				return false;
			}
			animationClip = _silence[p_idx];
		}
		else if (p_anim == e_anim._e_petrify)
		{
			if (_petrify.Length <= p_idx)
			{
				return false;
			}
			animationClip = _petrify[p_idx];
		}
		else if (p_anim == e_anim._e_electricshock)
		{
			if (_electricshock.Length <= p_idx)
			{
				return false;
			}
			animationClip = _electricshock[p_idx];
		}
		else if (p_anim == e_anim._e_critical)
		{
			if (_critical.Length <= p_idx)
			{
				return false;
			}
			animationClip = _critical[p_idx];
		}
		else if (p_anim == e_anim._e_stun)
		{
			if (_stun.Length <= p_idx)
			{
				return false;
			}
			animationClip = _stun[p_idx];
		}
		if (null == animationClip)
		{
			return false;
		}
		if (!_animation.GetClip(animationClip.name))
		{
			return false;
		}
		return true;
	}

	public void set_current_ani_speed(float p_speed)
	{
		if (null == _current)
		{
			return;
		}
		_animation[_current.name].speed = p_speed;
	}

	/// <summary>
	/// Returns 1 when no clip has been played yet.
	/// </summary>
	public float get_current_ani_speed()
	{
		if (null == _current)
		{
			return 1f;
		}
		return _animation[_current.name].speed;
	}

	/// <summary>
	/// Falls back to 1.5 seconds when no clip has been played yet.
	/// </summary>
	public float get_current_ani_length()
	{
		if (null == _current)
		{
			return 1.5f;
		}
		return _animation[_current.name].length;
	}

	/// <summary>
	/// True when nothing has been played, the component is idle, or the current clip is no longer
	/// playing.
	/// </summary>
	public bool is_finish()
	{
		if (null == _current)
		{
			return true;
		}
		if (!_animation.isPlaying)
		{
			return true;
		}
		if (!_animation.IsPlaying(_current.name))
		{
			return true;
		}
		return false;
	}

	/// <summary>
	/// A clip other than _current counts as finished, so a caller waiting on its own clip stops
	/// waiting once another clip replaces it.
	/// </summary>
	public bool is_finish(AnimationClip p_comp)
	{
		if (null == _current)
		{
			return true;
		}
		if (p_comp.name != _current.name)
		{
			return true;
		}
		if (!_animation.isPlaying)
		{
			return true;
		}
		if (!_animation.IsPlaying(_current.name))
		{
			return true;
		}
		return false;
	}

	/// <summary>
	/// Always cross-fades, because the fixed 0.3 fade is above the 0.001 threshold.
	/// </summary>
	public bool play_ani(string p_clip_name, WrapMode p_mode, float p_speed)
	{
		return play_ani_with_clip_name(p_clip_name, p_mode, p_speed, 0.3f);
	}

	/// <summary>
	/// Sets speed and wrap mode on the named state, then plays it according to _fade_queue. Any
	/// fade length above 0.001 selects mode 1, a CrossFade over _t_fade_len, so p_fade_length picks
	/// the mode but not the duration. A _fade_queue outside 0 to 4 starts nothing, yet _current is
	/// still updated.
	/// </summary>
	private bool play_ani_with_clip_name(string p_clip_name, WrapMode p_mode, float p_speed, float p_fade_length)
	{
		if (null == _animation)
		{
			return false;
		}
		_animation[p_clip_name].speed = p_speed;
		_animation[p_clip_name].wrapMode = p_mode;
		int num = _fade_queue;
		if (p_fade_length > 0.001f)
		{
			num = 1;
		}
		switch (num)
		{
		case 0:
			_animation.Play(p_clip_name);
			break;
		case 1:
			_animation.CrossFade(p_clip_name, _t_fade_len);
			break;
		case 2:
			_animation.CrossFadeQueued(p_clip_name);
			break;
		case 3:
			_animation.CrossFadeQueued(p_clip_name, _t_fade_len, QueueMode.CompleteOthers);
			break;
		case 4:
			_animation.CrossFadeQueued(p_clip_name, _t_fade_len, QueueMode.PlayNow);
			break;
		}
		// _current follows this state's clip, so later speed and finish queries use this name.
		_current = _animation[p_clip_name].clip;
		return true;
	}

	public void stop_ani(string p_clip_name)
	{
		if (null == _animation)
		{
			return;
		}
		_animation.Stop(p_clip_name);
	}

	/// <summary>
	/// Pauses by setting the speed to zero instead of calling Stop, so the clip keeps its pose and
	/// time, and records its name once in _lst_stop.
	/// </summary>
	public void pause_current_ani()
	{
		if (null == _animation || null == _current)
		{
			return;
		}
		_ani_speed_backup_for_resume = _animation[_current.name].speed;
		_animation[_current.name].speed = 0f;
		if (_lst_stop.Count > 0)
		{
			// Removing the name and then adding it keeps at most one entry per name.
			_lst_stop.Remove(_current.name);
		}
		if (!_lst_stop.Contains(_current.name))
		{
			_lst_stop.Add(_current.name);
		}
	}

	/// <summary>
	/// Puts every paused clip back to speed 1, not to the speed it had before the pause.
	/// </summary>
	public void resume_current_ani()
	{
		if (null == _animation)
		{
			return;
		}
		reset_stop_list();
	}

	public void stop_current_ani()
	{
		if (!(null == _animation) && !(null == _current))
		{
			_animation.Stop(_current.name);
		}
	}

	public void play_current_ani()
	{
		if (!(null == _animation) && !(null == _current))
		{
			_animation.Play(_current.name);
		}
	}

	public bool is_playing_current_ani()
	{
		if (null == _animation || null == _current)
		{
			return false;
		}
		return _animation.IsPlaying(_current.name);
	}

	/// <summary>
	/// Starts a clip at once: it clears pauses, turns off playAutomatically and cross-fades over
	/// p_blend, even if the clip is already current. Unlike play_ani, it does not update
	/// _cur_ani_idx or _cur_e_ani.
	/// </summary>
	public bool play_ani_imm(e_anim p_anim, int p_idx, WrapMode p_mode, float p_speed, float p_blend)
	{
		if (null == _animation)
		{
			return false;
		}
		reset_stop_list();
		AnimationClip ani_clip = get_ani_clip(p_anim, p_idx);
		if (null == ani_clip)
		{
			return false;
		}
		if (!_animation.GetClip(ani_clip.name))
		{
			return false;
		}
		_animation.playAutomatically = false;
		_animation[ani_clip.name].speed = p_speed;
		_animation[ani_clip.name].wrapMode = p_mode;
		_animation.CrossFade(ani_clip.name, p_blend);
		_current = ani_clip;
		_fade_len = p_blend;
		return true;
	}

	/// <summary>
	/// Maps a kind and an index to a clip. Attack, action and appearance return null for an index
	/// outside their array, other kinds read their array directly, and a kind with no branch
	/// returns null.
	/// </summary>
	public AnimationClip get_ani_clip(e_anim p_anim, int p_idx)
	{
		AnimationClip result = null;
		if (p_anim == e_anim._e_stand)
		{
			result = _stand[p_idx];
		}
		else if (p_anim == e_anim._e_idle)
		{
			result = _idle[p_idx];
		}
		else if (p_anim == e_anim._e_run)
		{
			result = _run[p_idx];
		}
		else if (p_anim == e_anim._e_back)
		{
			result = _back[p_idx];
		}
		else if (p_anim == e_anim._e_attack)
		{
			if (_b_enemy_base_skill)
			{
				if (p_idx < 0 || _skill_base_enemy.Length <= p_idx)
				{
					return null;
				}
				result = _skill_base_enemy[p_idx];
			}
			else
			{
				if (p_idx < 0 || _skill_base.Length <= p_idx)
				{
					return null;
				}
				result = _skill_base[p_idx];
			}
		}
		else if (p_anim == e_anim._e_action)
		{
			if (p_idx < 0 || _skill_action.Length <= p_idx)
			{
				return null;
			}
			result = _skill_action[p_idx];
		}
		else if (p_anim == e_anim._e_beaten)
		{
			result = _beaten[p_idx];
		}
		else if (p_anim == e_anim._e_knockdown)
		{
			result = _knockdown[p_idx];
		}
		else if (p_anim == e_anim._e_knockback)
		{
			result = _knockback[p_idx];
		}
		else if (p_anim == e_anim._e_dead)
		{
			result = _dead[p_idx];
		}
		else if (p_anim == e_anim._e_posture)
		{
			result = _posture[p_idx];
		}
		else if (p_anim == e_anim._e_respawn)
		{
			result = _respawn[p_idx];
		}
		else if (p_anim == e_anim._e_blind)
		{
			result = _blind[p_idx];
		}
		else if (p_anim == e_anim._e_silence)
		{
			result = _silence[p_idx];
		}
		else if (p_anim == e_anim._e_petrify)
		{
			result = _petrify[p_idx];
		}
		else if (p_anim == e_anim._e_electricshock)
		{
			result = _electricshock[p_idx];
		}
		else if (p_anim == e_anim._e_critical)
		{
			result = _critical[p_idx];
		}
		else if (p_anim == e_anim._e_stun)
		{
			result = _stun[p_idx];
		}
		else if (p_anim == e_anim._e_appearance)
		{
			if (_appearance.Length <= p_idx)
			{
				Debug.Log(string.Format("error --> e_anim._e_appearance {0} --> ", p_idx));
				return null;
			}
			result = _appearance[p_idx];
		}
		return result;
	}

	/// <summary>
	/// Length of the clip asset itself, or 0 when no clip is found.
	/// </summary>
	public float get_ani_clip_length(e_anim p_anim, int p_idx)
	{
		AnimationClip animationClip = get_ani_clip(p_anim, p_idx);
		if (null == animationClip)
		{
			return 0f;
		}
		return animationClip.length;
	}

	public void reset_stop_list()
	{
		for (int i = 0; i < _lst_stop.Count; i++)
		{
			_animation[_lst_stop[i]].speed = 1f;
		}
		_lst_stop.Clear();
	}

	public void start_no_use_timescale(string clipName)
	{
		// The flag is set before the coroutine starts, because its loop runs only while the flag
		// is true.
		_b_no_use_timescale = true;
		StartCoroutine("play_no_use_timescale", clipName);
	}

	public void stop_no_use_timescale()
	{
		_b_no_use_timescale = false;
	}

	/// <summary>
	/// Moves the clip forward by real elapsed time and samples it every frame, so it animates even
	/// while Time.timeScale is 0. Example: after 0.5 s of real time on a 2 s clip, normalizedTime
	/// is 0.25.
	/// </summary>
	public IEnumerator play_no_use_timescale(string clipName)
	{
		if (null == _animation)
		{
			yield break;
		}
		AnimationState _currState = _animation[clipName];
		float _progressTime = 0f;
		float _timeAtLastFrame = 0f;
		float _timeAtCurrentFrame = 0f;
		float deltaTime = 0f;
		_animation.Play(clipName);
		_timeAtLastFrame = Time.realtimeSinceStartup;
		while (_b_no_use_timescale)
		{
			_timeAtCurrentFrame = Time.realtimeSinceStartup;
			deltaTime = _timeAtCurrentFrame - _timeAtLastFrame;
			_timeAtLastFrame = _timeAtCurrentFrame;
			_progressTime += deltaTime;
			_currState.normalizedTime = _progressTime / _currState.length;
			_animation.Sample();
			// At the end, a non-looping run clears the flag and exits after this frame, while a
			// looping run starts again from 0.
			if (_progressTime >= _currState.length)
			{
				if (!_b_loop_no_use_ts)
				{
					_b_no_use_timescale = false;
				}
				else
				{
					_progressTime = 0f;
				}
			}
			yield return new WaitForEndOfFrame();
		}
		yield return null;
	}
}
