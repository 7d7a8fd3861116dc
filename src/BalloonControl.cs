/*
 * Balloon tied to an enemy: non-lethal hits shrink it and slow the enemy, a lethal hit starts the
 * burst animation, and Gone then removes it and lets the enemy fall.
 */
using UnityEngine;
using ZENVOVIA;

public class BalloonControl : MonoBehaviour
{ 
	public int _hp = 0;
	private int _init_hp = 0;
	private Animator _animator;
	public float _speed = 10.0f;
	public e_arrow_weapon _aw_type = e_arrow_weapon.NORMAL;
	public EnermyControl _enermy;

	void Awake()
	{
		_animator = GetComponent<Animator>();
	}
	void Start()
	{
		
	}

	void Update()
	{
		
	}

	public void set_info( int p_hp )
	{
		_hp = p_hp;
		_init_hp = p_hp;
	}

	public void Demage( int p_demage )
	{
		// A hit at or above the remaining HP starts the burst without lowering _hp.
		if( _hp <= p_demage )
		{
			_animator.SetInteger("BallonExpo", 1);
		}
		else
		{
			_hp -= p_demage;
			// HP 100 dropping to 75 multiplies enemy speed by 0.75; the factor compounds over
			// hits.
			var rate = ( float )_hp / ( float )_init_hp;
			_enermy._speed *= rate;
			rate = 0.8f;
			transform.localScale = new Vector3( transform.localScale.x * rate, transform.localScale.y * rate, 1.0f );
		}
	}

	public void Gone()
	{
		Destroy( gameObject );
		gameObject.transform.parent.GetComponent<Rigidbody2D>().gravityScale = 2.0f;
		_enermy.FallAction();
	}



	void OnCollisionEnter2D( Collision2D collision )
	{
		if( collision.gameObject.tag == "enermy" )
		{
		}
		else if( collision.gameObject.tag == "balloon" )
		{
			Debug.Log( "collision Balloon" );
		}


	}


}
