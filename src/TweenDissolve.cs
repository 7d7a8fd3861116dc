using UnityEngine;

/// <summary>
/// Tweens the dissolve amount ("_SliceVal", as TweenMatColor's dissolve) of the materials under
/// this object: 0 shows the body, 1 has it dissolved away.
/// </summary>
[AddComponentMenu("NGUI/Tween/Tween Dissolve")]
public class TweenDissolve : UITweener
{
	[Range(0f, 1f)]
	public float from = 0f;

	[Range(0f, 1f)]
	public float to = 1f;

	float _value;
	Renderer[] _renderers;

	public float cachedValue
	{
		get
		{
			return _value;
		}

		set
		{
			_value = value;
			if( null == _renderers )
			{
				_renderers = GetComponentsInChildren<Renderer>();
			}
			for( int i = 0; i < _renderers.Length; i++ )
			{
				Material mtl = _renderers[i].material;
				if( null != mtl && mtl.HasProperty( "_SliceVal" ) )
				{
					mtl.SetFloat( "_SliceVal", value );
				}
			}
		}
	}

	protected override void OnUpdate( float factor, bool isFinished )
	{
		cachedValue = Mathf.Lerp( from, to, factor );
	}
}
