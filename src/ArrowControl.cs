/*
 * Moves a fired arrow and resolves its hits. Each physics step it points along its velocity and,
 * for missile types, claims a free enemy from the shared list and steers toward it after 0.2 s.
 * set_info loads the skill row, writes level-scaled stats into the caller's skill object and
 * overwrites the weapon type. A trigger contact picks the damage and branches on the other
 * object's tag, applying knockback, damage or a type effect, then spawns explosions and an ice
 * overlay.
 */
using System.Collections.Generic;
using UnityEngine;
using ZENVOVIA;

public class ArrowControl : MonoBehaviour
{
	/// <summary>
	/// Selects the flight in FixedUpdate and the hit handling; set_info overwrites it, so any
	/// override must follow that call.
	/// </summary>
	public e_arrow_weapon _aw_type = e_arrow_weapon.NORMAL;
	/// <summary>
	/// Held by reference: build_skill_stat writes scaled stats into the caller's object. When null,
	/// damage falls back to the in-game default.
	/// </summary>
	public FenteRio.st_skill _skill = null;
	public Vector2 _init_direction = Vector2.zero;
	public float _init_angle = 0.0f;
	/// <summary>
	/// Null without a matching table row; bomb, wind and slow shots then hit only the struck enemy.
	/// </summary>
	private info_skill _if_skill = null;
	/// <summary>
	/// Claimed through the shared missile target list, so missiles spread over free enemies.
	/// </summary>
	public GameObject _target = null;
	public GameObject _after_effect = null;
	public ParticleSystem _eff_blood = null;
	/// <summary>
	/// Missiles fly ballistically until this reaches 0.2 s.
	/// </summary>
	private float _acc_time = 0.0f;
	private float _homingAngleV = 0.0f;
	private float _homingAngle = 0.0f;
	private float _radius = 50.0f;
	private BalloonControl _ball = null;
	private int _demage = 0;

	public float _speed = 10.0f;
	/// <summary>
	/// Fraction of _speed lost per second: with 0.2 and a 0.02 s step, each step keeps 0.996 of it.
	/// </summary>
	public float _drag_speed = 0.2f;

	void Start()
	{
	}

	
	void Update()
	{
	}


	/// <summary>
	/// Aligns the sprite to the velocity and decays _speed, leaving the velocity itself to physics;
	/// it returns once a sticking hit has removed the rigidbody.
	/// </summary>
	void Normal_Action()
	{
		var rb = GetComponent<Rigidbody2D>();
		if( rb == null ) return;
		var angle = Vector2.Angle( new Vector2(1,0), rb.velocity );
		// Vector2.Angle is unsigned, so downward motion is mirrored: velocity (1, -1) gives 45,
		// then 315.
		if( rb.velocity.y < 0 )
		{
			angle = 360 - angle;
		}
		transform.rotation = Quaternion.Euler( 0.0f, 0.0f, angle );
		_speed *= (1.0f - _drag_speed * Time.fixedDeltaTime );
	}

	/// <summary>
	/// Claims the first non-null enemy not yet in the shared list; if all are claimed, _target
	/// stays null and the missile keeps flying ballistically.
	/// </summary>
	public void set_missile_target()
	{
		foreach( var enermy in mgr_ingame.singleton._list_enermy )
		{
			if( enermy == null ) continue;
			if( mgr_ingame.singleton._list_missile_target.Contains( enermy ) == true )
				continue;
			mgr_ingame.singleton._list_missile_target.Add( enermy );
			_target = enermy.gameObject;
			break;
		}
	}

	void Missile_Action()
	{
		// Runs every physics step, so an arrow claims an enemy only while it has no target.
		if( _target == null )
			set_missile_target();
		if( _target == null || _acc_time < 0.2f )
		{
			Normal_Action();
			return;
		}
		Contrain_Missile( _target.gameObject );
	}

	/// <summary>
	/// LookRotation of the offset times forward is the unit direction, so the velocity points at
	/// the target with magnitude _speed.
	/// </summary>
	void Direct_Missile( GameObject p_target )
	{
		var target_rotation = Quaternion.LookRotation( p_target.transform.position - transform.position );
		Vector3 desiredVelocity = target_rotation * Vector3.forward * _speed;
		GetComponent<Rigidbody2D>().velocity = desiredVelocity;

        // to adjust rotation by velocity.
		float angle = Mathf.Atan2( GetComponent<Rigidbody2D>().velocity.normalized.y
		                          , GetComponent<Rigidbody2D>().velocity.normalized.x ) * Mathf.Rad2Deg;
        transform.rotation = Quaternion.Euler( 0.0f, 0.0f, angle );
	}

	/// <summary>
	/// Homing with a capped turn rate: compares the velocity heading with the target direction,
	/// turns part of the way each step, then aligns the sprite.
	/// </summary>
	void Contrain_Missile( GameObject p_target )
	{
		float cur_Angle = Mathf.Atan2( GetComponent<Rigidbody2D>().velocity.y
		                              , GetComponent<Rigidbody2D>().velocity.x ) * Mathf.Rad2Deg;
		float target_Angle = Mathf.Atan2( p_target.transform.position.y -  transform.position.y
		                                , p_target.transform.position.x - transform.position.x ) * Mathf.Rad2Deg;   //적의각도 구함 
        float targeta = Mathf.DeltaAngle( target_Angle, cur_Angle );
		float homingAngleSpeed = 7.0f;
        Debug.Log(targeta);
		float max_rotation = 30.0f;
		float new_rotation = 0.0f;
        // Error is current minus target heading, and the turn takes the opposite sign. With a 0.02
        // s step, an error of 90 turns 30 * 0.02 * 7 = 4.2 degrees and an error of 10 turns 1.4,
        // so turning eases as the heading lines up.
        if ( Mathf.Abs(targeta) >= max_rotation )
        {
			new_rotation = max_rotation * Time.fixedDeltaTime * homingAngleSpeed;
			new_rotation = targeta < 0 ? new_rotation : -new_rotation; 
        }
        else
        {
			new_rotation = -targeta * Time.fixedDeltaTime * homingAngleSpeed; 
        }
		var new_velocity = GetComponent<Rigidbody2D>().velocity.Vector2Angle ( new_rotation );
		GetComponent<Rigidbody2D>().velocity =  new_velocity * _speed;

        // to adjust rotation by velocity.
		float new_angle = Mathf.Atan2( GetComponent<Rigidbody2D>().velocity.y
		                              , GetComponent<Rigidbody2D>().velocity.x ) * Mathf.Rad2Deg;
        transform.rotation = Quaternion.AngleAxis( new_angle, Vector3.forward );
	}

	/// <summary>
	/// Missile types steer; the other listed types fly ballistically. FIRE_PIECE is not listed, so
	/// fragments get no rotation or speed decay.
	/// </summary>
	private void FixedUpdate() 
	{
		_acc_time += Time.fixedDeltaTime;

		switch( _aw_type )
		{
		case e_arrow_weapon.NORMAL:
			Normal_Action();
			break;

		case e_arrow_weapon.MULTI:
		Normal_Action();
			break;

		case e_arrow_weapon.MISSILE:
		   	Missile_Action();
			break;

		case e_arrow_weapon.IRON:
			Normal_Action();
			break;

		case e_arrow_weapon.FIRE:
		    Normal_Action();
			break;

		case e_arrow_weapon.BOMB:
		    Normal_Action();
			break;

		case e_arrow_weapon.SLOW_SHOT:
			Normal_Action();
		 	break;
		case e_arrow_weapon.MULTI_FIRE:
			Normal_Action();
			break;
		case e_arrow_weapon.MULTI_IRON:
			Normal_Action();
			break;
		case e_arrow_weapon.MULTI_MISSILE:
			Missile_Action();
			break;
		case e_arrow_weapon.ICESHOT:
			Normal_Action();
			break;
		case e_arrow_weapon.MULTI_ICESHOT:
			Normal_Action();
			break;
		case e_arrow_weapon.WINDSHOT:
			Normal_Action();
			break;
		}
	}




	/// <summary>
	/// p_skill is dereferenced, so it must not be null; the weapon type changes only when a table
	/// row exists.
	/// </summary>
	public void set_info( FenteRio.st_skill p_skill )
	{

		_skill = p_skill;
		_skill._index = p_skill._index;
		_skill._level = p_skill._level;
		build_skill_stat( ( uint )_skill._index, _skill._level );
		_if_skill = table_skill.singleton.find_data( ( int )p_skill._index );

		if( _if_skill != null )
		{
			_aw_type = _if_skill.info_arrow_weapon_type;
		}
	}

	/// <summary>
	/// Growth is linear: power = base + base * (level - 1) * ATK, so base 10, level 3, ATK 0.5
	/// gives 20, and level 1 gives the base. Without a growth row base values apply; without a
	/// skill row nothing is written.
	/// </summary>
	public void build_skill_stat( uint p_skill_id, float _lvl_skill )
	{
		info_skill if_skill = table_skill.singleton.find_data( (int)p_skill_id );
		if( if_skill == null ) return;
		info_avatar_level if_lv_up = table_avatar.singleton.find_avatar_level( if_skill.info_weight_lv_id );


		var _lvl_up = _lvl_skill - 1;
		if( _skill != null )
		{

			if( if_lv_up == null ) 
			{                           
				_skill._final_attack_power = if_skill.info_attack_power;
				_skill._add_hp = if_skill.info_re_hp;
			}
			else
			{
				_skill._final_attack_power = if_skill.info_attack_power + if_skill.info_attack_power * _lvl_up * if_lv_up.info_ATK;
				_skill._add_hp = if_skill.info_re_hp + if_skill.info_re_hp * _lvl_up * if_lv_up.info_HP;
			}
		}
	}


	void OnTriggerEnter2D( Collider2D other )
	{
		if( _skill != null )
		{
			_demage = ( int )_skill._final_attack_power;
		}
		else
		{
			_demage = mgr_ingame.singleton._normal_arrow_demage;
		}

		//oneshot mode
		if( mgr_ingame.singleton._info_quest.info_gameplay_type == e_gameplay_type.ONESHOT )
		{
			_demage = 1000000;
		}

		if( other.tag == "enermy" )
		{
			EnermyControl ec = other.GetComponent<EnermyControl>();
			
			transform.parent = ec.gameObject.transform;
			// Plain and multi arrows stick: the arrow's velocity pushes the enemy as a force, the
			// arrow's rigidbody is removed, and the animator behaviour is pointed at this enemy
			// for its hit-exit callback.
			if( _aw_type == e_arrow_weapon.NORMAL || _aw_type == e_arrow_weapon.MULTI )
			{
				ec.gameObject.GetComponent<Rigidbody2D>().AddForce( gameObject.GetComponent<Rigidbody2D>().velocity );
				GetComponent<Rigidbody2D>().simulated = false;
				Destroy( GetComponent<Rigidbody2D>() );
				ec.gameObject.GetComponent<Animator>().SetInteger("Hit", 1); 
				var EB = ec.gameObject.GetComponent<Animator>().GetBehaviour<EnermyBehaviour>();
				if( EB != null ) 
				{
					EB._ctl_enermy = ec;
				}
			}
			else
			{
				// Other types apply their effect; iron arrows survive to pass through.
				Do_AfterEffect( ec );
				if( _aw_type != e_arrow_weapon.IRON && _aw_type != e_arrow_weapon.MULTI_IRON )
					Destroy( gameObject );
			}
			// Destroy is deferred to the end of the frame, so the calls below still see this
			// arrow's position and type.
			mgr_sound.singleton.play_hit_monster_sound( ec._if_enermy.info_grade );

			Play_Hit_Effect();
			Create_AfterEffect( ec.gameObject );
		}
		else if( other.tag == "balloon" )
		{

			 _ball = other.GetComponent<BalloonControl>();
			  
			 _ball._aw_type = _aw_type;
			 var B_animator = other.GetComponent<Animator>();
			 var BB = B_animator.GetBehaviour<BallonBehaviour>();
			 BB._ctl_balloon = _ball;

			 // Kinetic types damage the balloon; the others apply their effect to the balloon's
			 // owner.
			 if( _aw_type == e_arrow_weapon.NORMAL || _aw_type == e_arrow_weapon.MULTI || _aw_type == e_arrow_weapon.MISSILE || 
			     _aw_type == e_arrow_weapon.IRON || _aw_type == e_arrow_weapon.MULTI_IRON )
			 {
					 _ball.Demage( _demage );
					 mgr_sound.singleton.play_hit_arrow_sound( ( int )_aw_type );
			 }
			 else
			 {
			  		Do_AfterEffect( _ball._enermy );
			 }
			if( _aw_type != e_arrow_weapon.IRON && _aw_type != e_arrow_weapon.MULTI_IRON )
				Destroy( gameObject );
			Play_Hit_Effect();	
			Create_AfterEffect( _ball.gameObject );
		}
		else if( other.tag == "Finish" )
		{
			//you lose
			if( mgr_ingame.singleton._limit_arrow_count < 1 ) 
			{
				mgr_ingame.singleton._hero_hp = 0;
			}
				
			// Multi and missile arrows survive the finish zone.
			if( _aw_type != e_arrow_weapon.MULTI && _aw_type != e_arrow_weapon.MISSILE )
				Destroy( gameObject );
		}
		else if( other.tag == "boss_weak" )
		{
			// The weak point's parent carries the EnermyControl; sticking arrows deal damage here
			// directly, and no ice overlay is made.
			EnermyControl ec = other.transform.parent.GetComponent<EnermyControl>();	
			mgr_ingame.singleton._db_scene.set_camera_for_BOSS();
			transform.parent = ec.gameObject.transform;
			if( _aw_type == e_arrow_weapon.NORMAL || _aw_type == e_arrow_weapon.MULTI )
			{
				ec.gameObject.GetComponent<Rigidbody2D>().AddForce( gameObject.GetComponent<Rigidbody2D>().velocity );
				GetComponent<Rigidbody2D>().simulated = false;
				Destroy( GetComponent<Rigidbody2D>() );
				ec.Demage( _demage );
			}
			else
			{
				Do_AfterEffect( ec );
				if( _aw_type != e_arrow_weapon.IRON && _aw_type != e_arrow_weapon.MULTI_IRON )
					Destroy( gameObject );
			}
			mgr_sound.singleton.play_hit_monster_sound( ec._if_enermy.info_grade );

			Play_Hit_Effect();
		}
		else if( other.tag == "ice" )
		{
			// Non-ice arrows shatter the ice block and are destroyed; ice shots pass through it.
			if( _aw_type != e_arrow_weapon.ICESHOT && _aw_type != e_arrow_weapon.MULTI_ICESHOT )
			{
				var iece = other.gameObject.GetComponent<IceControl>();
				iece.dead();
				mgr_ingame.singleton.create_Expo( 0, iece.transform );

				Destroy( gameObject );
			}				
		}

	}

	/// <summary>
	/// Damage here skips the one-shot override applied in OnTriggerEnter2D.
	/// </summary>
	void Do_AfterEffect( EnermyControl p_enermy )
	{
		int demage = 0;
		if( _skill != null )
		{
			demage = ( int )_skill._final_attack_power;
		}
		else
		{
			demage = mgr_ingame.singleton._normal_arrow_demage;
		}
		switch( _aw_type )
		{
		case e_arrow_weapon.FIRE:
		case e_arrow_weapon.MULTI_FIRE:
			p_enermy.Demage( demage );
			// Non-boss targets split the arrow: integer Random.Range excludes its maximum, so 1 or
			// 2 fragments spawn from prefab slot 10, moving horizontally at -5 to 4.
			if( p_enermy._b_boss == false )
			{
				int i = 10;
				int demage_count = Random.Range( 1, 3 );
				for( int j = 0; j < demage_count; j++ )
				{
					if( mgr_ingame.singleton._list_pf_arrow.Count > i )
					{
						var arrow = Instantiate( mgr_ingame.singleton._list_pf_arrow[i], transform.position, Quaternion.identity);
						var ac = arrow.GetComponent<ArrowControl>();
						var r2d = arrow.GetComponent<Rigidbody2D>();
						ac.set_info( _skill );
						// Must follow set_info, which resets the type.
						ac._aw_type = e_arrow_weapon.FIRE_PIECE;

						int direction_x = Random.Range( -5, 5 );
						var direction = new Vector2( direction_x, 0.0f );
						ac._init_direction = direction;
						r2d.velocity = direction;
					}
				}
			}

			break;
		case e_arrow_weapon.MISSILE:
		case e_arrow_weapon.IRON:
		case e_arrow_weapon.MULTI_MISSILE:
		case e_arrow_weapon.MULTI_IRON:
		case e_arrow_weapon.FIRE_PIECE:
			p_enermy.Demage( demage );
			break;

		case e_arrow_weapon.BOMB:
			if( _if_skill != null )
			{
				List<EnermyControl> temp = new List<EnermyControl>();
				foreach( var enermy in mgr_ingame.singleton._list_enermy )
				{
					// Distance is truncated before comparing, so 3.9 counts as 3.
					int distance = ( int )Vector3.Distance( enermy.transform.position, transform.position );
					if( distance <= _if_skill.info_demage_distance )
					{
						temp.Add( enermy );
					}

				}
				for( int i = 0; i < temp.Count; i++ )
				{
					temp[i].Demage( demage );
				}
			}
			p_enermy.Demage( demage );
			break;
		// Wind, slow and ice use the final attack power as their amount and read _skill with no
		// null fallback.
		case e_arrow_weapon.WINDSHOT:
			if( _if_skill != null )
			{
				foreach( var enermy in mgr_ingame.singleton._list_enermy )
				{
					int distance = ( int )Vector3.Distance( enermy.transform.position, transform.position );
					if( distance <= _if_skill.info_demage_distance )
					{
						enermy.Wind( _skill._final_attack_power );
					}
				}
			}
			p_enermy.Wind( _skill._final_attack_power );
			break;

		case e_arrow_weapon.SLOW_SHOT:
			if( _if_skill != null )
			{
				foreach( var enermy in mgr_ingame.singleton._list_enermy )
				{
					int distance = ( int )Vector3.Distance( enermy.transform.position, transform.position );
					if( distance <= _if_skill.info_demage_distance )
					{
						enermy.Slow( _skill._final_attack_power );
					}
				}
			}
			p_enermy.Slow( _skill._final_attack_power );
			break;
		case e_arrow_weapon.ICESHOT:
		case e_arrow_weapon.MULTI_ICESHOT:
			p_enermy.Ice( _skill._final_attack_power );
			break;
		}
	}

	/// <summary>
	/// Wind's effect is placed at the hero, not the arrow; only bomb and wind play a sound.
	/// </summary>
	void Play_Hit_Effect()
	{
		if( _aw_type == e_arrow_weapon.MISSILE || _aw_type == e_arrow_weapon.MULTI_MISSILE )
		{
			mgr_ingame.singleton.create_Expo( 0, gameObject.transform );
		}
		else if( _aw_type == e_arrow_weapon.BOMB )
		{
			mgr_ingame.singleton.create_Expo( 1, gameObject.transform );
			mgr_sound.singleton.play_hit_arrow_sound( ( int )_aw_type );
		}
		else if( _aw_type == e_arrow_weapon.FIRE || _aw_type == e_arrow_weapon.MULTI_FIRE )
		{
			mgr_ingame.singleton.create_Expo( 2, gameObject.transform );
		}
		else if( _aw_type == e_arrow_weapon.SLOW_SHOT )
		{
			mgr_ingame.singleton.create_Expo( 0, gameObject.transform );
		}
		else if( _aw_type == e_arrow_weapon.WINDSHOT )
		{
			mgr_ingame.singleton.create_Expo( 3, mgr_ingame.singleton._con_hero.transform );
			mgr_sound.singleton.play_hit_arrow_sound( ( int )_aw_type );
		}
	}

	/// <summary>
	/// Ice shots with an after-effect prefab freeze the target by disabling its physics and
	/// collider, and those of a balloon's parent enemy too.
	/// </summary>
	void Create_AfterEffect( GameObject p_obj )
	{
		if( _after_effect != null )
		{
			if( _aw_type == e_arrow_weapon.ICESHOT || _aw_type == e_arrow_weapon.MULTI_ICESHOT )
			{
				var r2d = p_obj.GetComponent<Rigidbody2D>();
				if( r2d != null ) r2d.simulated = false;
				var col = p_obj.GetComponent<CapsuleCollider2D>();
				if( col != null ) col.enabled = false;

				if( p_obj.tag == "balloon" )
				{
					r2d = p_obj.gameObject.transform.parent.gameObject.GetComponent<Rigidbody2D>();
					if( r2d != null ) r2d.simulated = false;
					col = p_obj.gameObject.transform.parent.gameObject.
						GetComponent<CapsuleCollider2D>();
					if( col != null ) col.enabled = false;
				}

				var ice_effect = Instantiate( _after_effect, transform.position, Quaternion.identity);
				var angle = transform.eulerAngles;
				angle.z = Random.Range( 0.0f, 360.0f );
				ice_effect.transform.eulerAngles = angle;
				var ic = ice_effect.GetComponent<IceControl>();
				if( p_obj.tag == "balloon" )
				{
					ice_effect.transform.parent = p_obj.transform.parent;
					ic._ctrl = p_obj.gameObject.transform.parent.gameObject.GetComponent<EnermyControl>();
				}
				else
				{
					ice_effect.transform.parent = p_obj.transform;
					ic._ctrl = p_obj.gameObject.GetComponent<EnermyControl>();
				}
				// Set after parenting, so the offset is relative to the enemy.
				ice_effect.transform.localPosition = new Vector3( 0, 0.3f, 0.0f );
			}
		}
	}




}
