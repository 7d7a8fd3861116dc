/*
 * Shows a number through a label that takes its size and pivot from a base widget. It also keeps a
 * pool of digit sprites that move between an unused list and a used list.
 */
using UnityEngine;
using System.Collections.Generic;

public class ui_image_number : MonoBehaviour
{
	public UIWidget		_widget;

	public UILabel		_label;

	List<UISprite>		_unused_sprite_list	= new List<UISprite>();
	List<UISprite>		_used_sprite_list	= new List<UISprite>();

	//--------------------------------------------------------------

	public void	set_active( bool p_val)
	{
		for( int esl = 0; esl < _used_sprite_list.Count; esl++)
			util_common.set_active( _used_sprite_list[esl].gameObject, p_val);
	}

	public void set_data( int p_number, UIWidget p_transforminfo__base)
	{
		// parent set

		util_common.set_parent( p_transforminfo__base.transform, this.transform);
		
		// label

		_label.fontSize = p_transforminfo__base.height;
		
		// The label ends up with the base widget's pivot, and its font size equals the base
		// widget's height.
		_label.pivot = UIWidget.Pivot.Bottom;
		_label.pivot = p_transforminfo__base.pivot;

		_label.text = p_number.ToString( );
		
		_label.ProcessText( false, true);

		// The label is then moved under the base widget too, so this object and the label are both
		// children of it.
		util_common.set_parent( p_transforminfo__base.transform, _label.transform);
	}

	void add_sprite_number( UISprite p_sprite, UIWidget p_transforminfo__base)
	{
		// unused 상태라면 생성
		if (_unused_sprite_list.Count <= 0)
		{
			// A new sprite is made only when the unused list is empty; otherwise the last unused
			// one is reused.
			GameObject new_game_object = new GameObject();
			UISprite new_sprite = new_game_object.AddComponent<UISprite>();
			_unused_sprite_list.Add(new_sprite);
		}

		// used   리스트로 이동
		int index = _unused_sprite_list.Count - 1;
		UISprite sprite = _unused_sprite_list[index];
		_unused_sprite_list.Remove(sprite);
		util_common.set_active(sprite.gameObject, true);
		
		// parent 설정
		util_common.set_parent(this.transform, sprite.transform);

		sprite.atlas = p_sprite.atlas;
		sprite.spriteName = p_sprite.spriteName;

		Vector3 pos = Vector3.zero;
		// Each added sprite is placed one base width further left than the last, so the digits
		// grow from right to left.
		pos.x -= p_transforminfo__base.width * _used_sprite_list.Count;
		sprite.transform.localPosition = pos;
		
		sprite.MakePixelPerfect();

		// After MakePixelPerfect, the scale brings the sprite to the base height; a 20-high sprite
		// under a 40-high base gets scale 2.
		float scale = (float)p_transforminfo__base.height / (float)sprite.height;

		Vector3 local_scale = new Vector3(scale, scale, 1);
		sprite.transform.localScale = local_scale;

		_used_sprite_list.Add(sprite);
	}
}
