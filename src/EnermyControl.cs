/*
 * Drives one enemy. set_info scales its health and speed by the stage bonus and gives it a first
 * push. After that, non-boss enemies steer toward the hero in each physics step, while bosses are
 * moved directly along a zigzag in Update. Outside calls for damage, ice, slow and wind change its
 * health or velocity, and wind pauses steering for a while through the CheckThread coroutine.
 * Death from damage or ice, or touching the hero, removes it from mgr_ingame's enemy list, updates
 * the shared counters and destroys it. A killed boss instead drops under gravity and plays its
 * dead animation.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using FenteRio;

public class EnermyControl : MonoBehaviour
{
    /// <summary>
    /// Receives the starting health of non-boss enemies in set_info; the boss branch never passes
    /// it anything.
    /// </summary>
    public BalloonControl _ctrl_balloon;
    public GameObject _pf_arrow;
    /// <summary>
    /// Health bar made from _ui in Start; it stays null when no _ui prefab is set, so every use
    /// checks for null first.
    /// </summary>
    private ui_char_info _hp_ui;
    public info_enemy _if_enermy;
    /// <summary>
    /// Health after set_info's stage bonus; it is the denominator for the health bar fraction.
    /// </summary>
    public int _max_hp;
    public Transform _trs_ui;
    public GameObject _ui;
    public bool _b_boss = false;
    /// <summary>
    /// True while a wind push is active; it pauses steering in Contrain_Move_to_Target until
    /// CheckThread clears it.
    /// </summary>
    private bool _affect_slow = false;
    private float _t_cur_release_time = 0f;

    private Vector3 originalPos; // this is the position we'll be moving from
    /// <summary>
    /// Hero position taken once in set_info; the boss path in Update eases its x toward this fixed
    /// point, not toward where the hero is now.
    /// </summary>
    public Vector3 desiredPos;

    /// <summary>
    /// set_info overrides these to 1 and 2, so a boss's y swings from originalPos.y up to 2 units
    /// above and back over two seconds.
    /// </summary>
    public float zigzagspeed;
    public float zigzagdistance;
    private float origypos;
    /// <summary>
    /// Speed for the boss-only lerp and x drift in Update; it is separate from _speed, which sizes
    /// the physics impulses.
    /// </summary>
    public float speed;
    /// <summary>
    /// Heading from set_info, reused by Update to push the enemy again when it has nearly stopped.
    /// </summary>
    private Vector3 _move_dir;
    private bool _b_attack = false;
    /// <summary>
    /// Set when a boss is killed; it stops the boss movement in Update so gravity takes over.
    /// </summary>
    private bool _b_dead = false;

    /// <summary>
    /// Base impulse strength; set_info adds stage bonus / 100, e.g. 1 + 5/100 = 1.05 at a bonus of
    /// 5.
    /// </summary>
    public float _speed = 1f;
    /// <summary>
    /// Starting health before the stage bonus: at a bonus of 5 a non-boss ends with 100 + 50 = 150,
    /// and a boss with 100 + 500 = 600.
    /// </summary>
    public int _hp = 100;
    /// <summary>
    /// Seconds a wind effect lasts after the last Wind call, counted in 0.2 s steps by CheckThread.
    /// </summary>
    private float _t_release_time = 2f;

    private Rigidbody2D _rigidbody;
    private Animator _animator;

    /// <summary>
    /// Components are cached in Awake so that set_info, which pushes through _rigidbody, works even
    /// if it runs before Start.
    /// </summary>
    void Awake()
    {
        _rigidbody = GetComponent<Rigidbody2D>();
        _animator = GetComponent<Animator>();
    }

    // Start is called before the first frame update
    void Start()
    {
        // Without a health bar prefab no bar is made.
        if (_ui == null)
        {
            return;
        }
        // The bar is parented under the GUI's 3D anchor rather than the enemy and follows _trs_ui,
        // so every death path destroys it separately; it stays hidden until the first hit that
        // leaves the enemy alive.
        GameObject new_hp = NGUITools.AddChild(mgr_gui.singleton.m_ui_3d_anchor, _ui);
        _hp_ui = new_hp.GetComponent<ui_char_info>();
        _hp_ui._target = _trs_ui;
        new_hp.SetActive(false);
    }
    void Update()
    {
        // Each frame, x is eased toward desiredPos by a Time.deltaTime * speed fraction and then
        // drifted by the same amount. y is rebuilt from originalPos.y plus the PingPong swing, so
        // it never accumulates.
        if (_b_boss && _b_dead == false)
        {
            
            Vector3 currentpos = new Vector3(transform.position.x, originalPos.y, transform.position.z);
            Vector3 pos_a = Vector3.Lerp(currentpos, desiredPos, Time.deltaTime * speed);
            pos_a = new Vector3(pos_a.x + (Time.deltaTime ) * speed, originalPos.y + zigzagdistance * (Mathf.PingPong(Time.time, zigzagspeed)), pos_a.z);
            transform.position = pos_a;
        }
        
        // An enemy that has almost stopped, e.g. after Ice or Slow scaled its velocity near zero,
        // gets a fresh impulse along _move_dir; at Ice's mass of 10000 that impulse barely moves
        // it.
        if (_rigidbody.velocity.magnitude < 0.01f)
        {
            _rigidbody.AddForce(_move_dir * _speed, ForceMode2D.Impulse);
        }
    }
    /// <summary>
    /// Ends the wind effect about two seconds after the last Wind call: checks 0.2 s apart each
    /// count 0.2 s, and the tenth passes the two; Wind starts it again each time.
    /// </summary>
    IEnumerator CheckThread()
    {
        bool bLoop = true;
        do
        {
            if (_affect_slow == true)
            {
                _t_cur_release_time += 0.2f;
                if (_t_cur_release_time > _t_release_time)
                {
                    _affect_slow = false;
                    bLoop = false;
                }
            }
            yield return new WaitForSeconds(0.2f);
        }
        while (bLoop);
    }

    /// <summary>
    /// Sets the boss flag, health, max health, headings and zigzag values that the other methods
    /// rely on, then gives the first impulse; see _hp and _speed for worked numbers.
    /// </summary>
    public void set_info( info_enemy p_info , int p_stage_num_add, Vector3 p_dir, bool p_boss = false )
    {

        _b_boss = p_boss;
        _speed += p_stage_num_add / 100f;

        _if_enermy = p_info;

        if (!_b_boss)
        {
            _hp += p_stage_num_add * 10;
            _max_hp = _hp;
            _ctrl_balloon.set_info(_hp);
        }
        else
        {
            _hp += p_stage_num_add * 100;
            _max_hp = _hp;
        }
        // Needs mgr_ingame's hero to exist when this runs, because its position is read only here.
        desiredPos = mgr_ingame.singleton._con_hero.transform.position;
        originalPos = transform.localPosition;
        origypos = originalPos.y;
        zigzagspeed = 1;
        zigzagdistance = 2;
        _rigidbody.AddForce(p_dir * _speed, ForceMode2D.Impulse);
        _move_dir = p_dir;
    }

    public int get_atk_demage()
    {
        return _if_enermy.info_demage;
    }

    public void dead_by_ice()
    {
        mgr_ingame.singleton._list_enermy.Remove(this);
        if (_hp_ui != null)
        {
            Destroy(_hp_ui.gameObject);
        }
        mgr_ingame.singleton._kill_mob_count++;
        mgr_ingame.singleton._user_kill_count++;
        mgr_gui.singleton.request_reward_up(_if_enermy);
        mgr_sound.singleton.play_dead_monster_sound(_if_enermy.info_grade);

        Destroy(gameObject);
    }

    /// <summary>
    /// Bosses go to BossDemage. Others die when the hit is at least their health: 30 health and 30
    /// damage kills, while 31 health leaves 1.
    /// </summary>
    public void Demage(int p_demage)
    {
        if ( _b_boss )
        {
            BossDemage(p_demage);
        }
        else if (_hp <= p_demage)
        {
            mgr_ingame.singleton._list_enermy.Remove(this);
            if (_hp_ui != null)
            {
                Destroy(_hp_ui.gameObject);
            }
            mgr_ingame.singleton._kill_mob_count++;
            mgr_ingame.singleton._user_kill_count++;
            mgr_gui.singleton.request_reward_up(_if_enermy);
            Destroy(gameObject);
            // The sound still plays after Destroy, since Unity removes the object only at the end
            // of the frame.
            mgr_sound.singleton.play_dead_monster_sound(_if_enermy.info_grade);
        }
        else
        {
            _hp = _hp - p_demage;
            // Fraction for the bar, e.g. 45 of 150 gives 0.3; the float casts keep integer
            // division from turning it into 0.
            float new_percent = (float)_hp / (float)_max_hp;
            if (_hp_ui !=null)
            {
                _hp_ui.gameObject.SetActive(true);
                _hp_ui.set_hp(new_percent);
            }
            
            // Hit stays 1 until FinishHitAni sets it back to 0, and the animator's
            // EnermyBehaviour, if present, is handed this enemy.
            _animator.SetInteger("Hit", 1);
            EnermyBehaviour _behav = _animator.GetBehaviour<EnermyBehaviour>();
            if ( _behav != null )
            {
                _behav._ctl_enermy = this;
            }
        }
    }

    /// <summary>
    /// A killed boss is not destroyed and does not raise the kill counters. It leaves the enemy
    /// list, requests its reward, and gets gravity and the Dead animation, while _b_dead stops its
    /// Update movement.
    /// </summary>
    public void BossDemage(int p_demage)
    {
        if (_hp <= p_demage) // This mob is dead
        {
            _b_dead = true;
            mgr_ingame.singleton._list_enermy.Remove(this);
            if (_hp_ui != null)
            {
                Destroy(_hp_ui.gameObject);
            }
            mgr_gui.singleton.request_reward_up(_if_enermy);
            gameObject.transform.GetComponent<Rigidbody2D>().gravityScale = 1;
            _animator.SetInteger("Dead", 1);
            mgr_sound.singleton.play_dead_monster_sound(_if_enermy.info_grade);
        }
        else // just hit
        {
            _hp = _hp - p_demage;
            float new_percent = (float)_hp / (float)_max_hp;
            if (_hp_ui != null)
            {
                _hp_ui.gameObject.SetActive(true);
                _hp_ui.set_hp(new_percent);
            }

            _animator.SetInteger("Hit", 1);
            EnermyBehaviour _behav = _animator.GetBehaviour<EnermyBehaviour>();
            if (_behav != null)
            {
                _behav._ctl_enermy = this;
            }
        }    
    }

    /// <summary>
    /// Sets the Die animator value and plays the death sound; it changes no health, list or
    /// counter.
    /// </summary>
    public void FallAction()
    {
        _animator.SetInteger("Die", 1);
        mgr_sound.singleton.play_dead_monster_sound(_if_enermy.info_grade);
    }
    /// <summary>
    /// Scales the velocity by _ice_pwr_coef / p_rate and keeps its direction, e.g. coefficient 0.5
    /// and rate 1 halve it; p_rate must be non-zero. The mass stays at 10000 afterwards, so Wind
    /// forces and the stop impulse in Update barely move the enemy.
    /// </summary>
    public void Ice(float p_rate)
    {
        float pwr = mgr_ingame.singleton._ice_pwr_coef;
        _rigidbody.mass = 10000;
        _rigidbody.velocity = _rigidbody.velocity.magnitude * _rigidbody.velocity.normalized * (pwr / p_rate);
    }

    /// <summary>
    /// The same velocity scaling with _slow_pwr_coef, but the mass is left unchanged.
    /// </summary>
    public void Slow(float p_rate)
    {
        float pwr = mgr_ingame.singleton._slow_pwr_coef;
        GetComponent<Rigidbody2D>().velocity = GetComponent<Rigidbody2D>().velocity.magnitude * GetComponent<Rigidbody2D>().velocity.normalized * (pwr / p_rate);
    }

    /// <summary>
    /// Each call restarts the wind timer: it sets the flag, resets the count, and stops and
    /// restarts CheckThread by name so only one copy runs. It then pushes the enemy left with force
    /// p_rate * _wind_pwr_coef.
    /// </summary>
    public void Wind(float p_rate)
    {
        float pwr = mgr_ingame.singleton._wind_pwr_coef;
        _affect_slow = true;
        _t_cur_release_time = 0;
        StopCoroutine("CheckThread");
        StartCoroutine("CheckThread");
        _rigidbody.AddForce(Vector2.left * p_rate * pwr);
    }
    private void OnCollisionEnter2D(Collision2D collision)
    {
        // Reaching the hero counts as both a kill and a miss, subtracts info_demage from the
        // hero's health, and leaves an explosion, three times larger for a boss.
        if (collision.gameObject.tag == "hero")
        {
            Debug.Log("collision hero");
            if (_hp_ui != null)
            {
                Destroy(_hp_ui.gameObject);
            }
            mgr_ingame.singleton._kill_mob_count++;
            mgr_ingame.singleton._mis_mob_count++;
            int atk = get_atk_demage();
            mgr_ingame.singleton.update_hero_hp(-atk);
            GameObject _expo = mgr_ingame.singleton.create_Expo(0, this.gameObject.transform);
            if (_b_boss)
            {
                _expo.transform.localScale = new Vector3(3, 3, 3);
            }
            mgr_ingame.singleton._list_enermy.Remove(this);
            Destroy(this.gameObject);
        }
    }
    private void FixedUpdate()
    {
        // Only non-bosses steer here; bosses are positioned in Update.
        if (!_b_boss)
        {
            Contrain_Move_to_Target(mgr_ingame.singleton._obj_hero);
        }
    }
    private void Contrain_Move_to_Target(GameObject p_target)
    {
        if (p_target == null)
        {
            return;
        }

        // Steering pauses while wind is active, so the wind push is not turned back toward the
        // hero.
        if (_affect_slow == true)
        {
            return;
        }
        // for static type do nothing
        if (mgr_ingame.singleton._mob_appear_type == ZENVOVIA.e_mob_appear_type.STATIC)
        {
            return;
        }

        float angle1 = Mathf.Atan2(_rigidbody.velocity.y, _rigidbody.velocity.x) * Mathf.Rad2Deg;
        float angle2 = Mathf.Atan2(p_target.transform.position.y - transform.position.y,
            p_target.transform.position.x - transform.position.x) * Mathf.Rad2Deg;
        // Positive when the heading lies counterclockwise of the direction to the target, so the
        // turn below gets the opposite sign.
        float angleDiff = Mathf.DeltaAngle(angle2, angle1);   // angleDiff는 -180~180
        float power = 7;

        float targetAngle = 0;
        float limitAngle = 10;
        // The turn is capped at limitAngle * fixedDeltaTime * power per step: with a 0.02 s step
        // that is 10 * 0.02 * 7 = 1.4 degrees. Within 10 degrees the turn is angleDiff * 0.14,
        // e.g. 5 degrees off gives 0.7.
        if (Mathf.Abs(angleDiff) >= limitAngle)
        {
            targetAngle = limitAngle * Time.fixedDeltaTime * power;
            targetAngle = angleDiff < 0 ? targetAngle : -targetAngle;
        }
        else
        {
            targetAngle = -angleDiff * Time.fixedDeltaTime * power;
        }
        Vector2 rotatedHeading1 = Vector2Math.Vector2Angle(_rigidbody.velocity, targetAngle);
        float speed = _rigidbody.velocity.magnitude;
        _rigidbody.velocity = rotatedHeading1 * speed;
        float angle3 = Mathf.Atan2(_rigidbody.velocity.y, _rigidbody.velocity.x) * Mathf.Rad2Deg;
        // Rotates the sprite to face its new direction of travel.
        transform.rotation = Quaternion.AngleAxis(angle3, Vector3.forward);
    }
    /// <summary>
    /// Clears the Hit value set by Demage and BossDemage.
    /// </summary>
    public void FinishHitAni()
    {
        _animator.SetInteger("Hit", 0);
    }
}
