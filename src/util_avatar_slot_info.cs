/*
 * Holds the display state of one avatar slot in the UI. Its data comes from a table entry, an
 * obj_container or an st_avatar record through the set_data__ methods. Each of these calls
 * initialize first, which clears the source references and every cached value. Exp, level, enchant
 * step, max hp and max energy use -1 as not yet computed and are filled lazily on first read from
 * the container, the st_avatar or the result stat. Flags such as locked, expand slot, click
 * handler and user info lie outside that reset and persist across new data.
 */
using FenteRio;
using UnityEngine;

public class util_avatar_slot_info
{
	public int collider_width
	{
		get
		{
			return this._collider_width;
		}
		set
		{
			this._collider_width = value;
		}
	}
	public int collider_height
	{
		get
		{
			return this._collider_height;
		}
		set
		{
			this._collider_height = value;
		}
	}
	public int width
	{
		get
		{
			return this._width;
		}
		set
		{
			this._width = value;
		}
	}
	public int height
	{
		get
		{
			return this._height;
		}
		set
		{
			this._height = value;
		}
	}

	/// <summary>
	/// Reads through _info_avatar, so it needs data from a set_data__ call other than none or
	/// expand slot.
	/// </summary>
	public int grade
	{
		get
		{
			return this._info_avatar.info_grade;
		}
	}

	public int inc_enchant_grade
	{
		get
		{
			return _inc_enchant_grade;
		}
		set
		{
			_inc_enchant_grade = value;
		}
	}
	
	public info_avatar info_avatar
	{
		get
		{
			return this._info_avatar;
		}
	}

	protected int _collider_width;
	protected int _collider_height;
	protected int _width;
	protected int _height;
    protected UIAtlas _atlas;
	protected string _spritename = string.Empty;
	protected int _inc_enchant_grade;
    protected info_avatar _info_avatar;
    protected obj_container _obj_container;
    protected st_avatar _st_avatar;
	protected int _exp = -1;
	protected int _level = -1;
	protected int _enchant_step = -1;
    protected MonoBehaviour _on_click_target;
    protected string _on_click_funcion_name = string.Empty;
    protected e_selected_from _selected_from;
	protected bool _is_last_slot;

	protected bool _show_hp_and_energy;
	protected int _update_hp;
	protected int _update_energy;

	protected bool _update_new = true;

    protected user_info _user_info;
	protected util_avatar_stat.avatar_stat_data _avatar_result_stat;
	protected int _max_hp= -1;
	protected int _max_energy = - 1;
	protected bool _locked = false;
	protected bool _is_expand_slot = false;

	/// <summary>
	/// Only slots set from an st_avatar have a db id. Others log and return an empty string.
	/// </summary>
	public string get_db_id()
	{
		if (_st_avatar != null)
		{
			return (string)_st_avatar._id;
		}
		log_reporter.ReportNotImplemented("util_avatar_slot_info::get_db_id()");
		return string.Empty;
	}

	public void set_expand_slot(bool p_val)
	{
		this._is_expand_slot = p_val;
	}

	public bool is_expand_slot()
	{
		return this._is_expand_slot;
	}

	public void set_locked(bool p_val)
	{
		this._locked = p_val;
	}

	public bool get_locked()
	{
		return this._locked;
	}

	public void set_user_info(FenteRio.user_info p_user_info)
	{
		this._user_info = p_user_info;
	}

	public FenteRio.user_info get_user_info()
	{
		return _user_info;
	}

	/// <summary>
	/// A value of -1 means not yet computed. The result stat is filled once and shared with
	/// get_max_energy. The cached value is cleared by initialize when new data is set.
	/// </summary>
	public int get_max_hp()
	{
		if (_max_hp < 0)
		{
			if(_avatar_result_stat._valid==false)
				util_avatar_stat.get_result_stat_from_st_avatar(this._user_info, this._st_avatar, ref this._avatar_result_stat);
			_max_hp = _avatar_result_stat._max_hp;
		}
		return _max_hp;
	}

	public int get_max_energy()
	{
		if (_max_energy < 0)
		{
			if (_avatar_result_stat._valid == false)
				util_avatar_stat.get_result_stat_from_st_avatar(this._user_info, this._st_avatar, ref this._avatar_result_stat);
			_max_energy = _avatar_result_stat._max_energy;
		}
		return _max_energy;
	}

	public void set_show_hp_and_energy(bool p_v)
	{
		this._show_hp_and_energy = p_v;
	}

	public bool get_show_hp_and_energy()
	{
		return this._show_hp_and_energy;
	}

	public void set_update_hp(int p_hp)
	{
		_update_hp = p_hp;
	}
	public int get_update_hp()
	{
		return _update_hp;
	}

	public void set_update_energy(int p_energy)
	{
		_update_energy = p_energy;
	}

	public int get_update_energy()
	{
		return _update_energy;
	}

	public void set_update_new(bool p_v)
	{
		this._update_new = p_v;
	}
	public bool get_update_new()
	{
		return _update_new;
	}
	public void set_is_last_slot(bool p_is_last_slot)
	{
		this._is_last_slot = p_is_last_slot;
	}

	public bool get_is_last_slot()
	{
		return this._is_last_slot;
	}

	/// <summary>
	/// True only when no source is set, which is the state after set_data__none or
	/// set_data__expand_slot.
	/// </summary>
	public bool get_is_empty_slot()
	{
		if (null == this._info_avatar && null == this._obj_container && null == this._st_avatar)
		{
			return true;
		}
		return false;
	}

	public MonoBehaviour get_on_click_target()
    {
        return this._on_click_target;
    }

    public string get_on_click_function_name()
    {
        return this._on_click_funcion_name;
    }

    public void set_on_click_event(MonoBehaviour p_target, string p_funcion_name)
    {
        this._on_click_target = p_target;
        this._on_click_funcion_name = p_funcion_name;
    }

    public void set_selected_from(e_selected_from p_selected_from)
    {
        this._selected_from = p_selected_from;
    }

    public e_selected_from get_selected_from()
    {
        return this._selected_from;
    }

    public obj_container get_obj_container()
    {
        return this._obj_container;
    }

    public int get_info_avatar_index()
    {
        return this._info_avatar.info_id;
    }

    public void get_avatar_element_string(ref string p_element_text, ref Color p_element_color)
    {
        util_avatar_stat.get_avatar_element_string(this._info_avatar, ref p_element_text, ref p_element_color);
    }

    public void get_element_atlas_and_sprite_name(ref UIAtlas p_atlas, ref string p_sprite_name)
    {
        util_avatar_stat.get_element_atlas_and_sprite_name(this._info_avatar, ref p_atlas, ref p_sprite_name);
    }

	public void get_element_sprite_info(ref UISprite p_sprite)
    {
        util_avatar_stat.get_class_sprite_data(this._info_avatar, ref p_sprite);
    }

    /// <summary>
    /// Fills the atlas and sprite name on first use from _info_avatar, which must be set. If the
    /// atlas lookup returns null, the lookup is repeated on each call.
    /// </summary>
    public void get_sprite_info(ref UIAtlas p_atlas, ref string p_spritename)
    {
        if (null == this._atlas)
        {
            this.set_sprite_info_by_info_avatar(this._info_avatar);
        }
        p_atlas = this._atlas;
        p_spritename = this._spritename;
    }

    /// <summary>
    /// Replaces _info_avatar without calling initialize, so cached exp, level and stats stay. An
    /// unknown index sets _info_avatar to null and leaves the atlas and sprite name as they were.
    /// </summary>
    protected void set_sprite_info_by_avatar_table_index(int p_avatar_table_index)
    {
        this._info_avatar = table_avatar.singleton.find_avatar(p_avatar_table_index);
        if (this._info_avatar == null)
        {
            return;
        }
        this._atlas = mgr_gui.singleton.get_ui_atlas(this._info_avatar.info_atlas);
        this._spritename = this._info_avatar.info_icon;
    }

    private void set_sprite_info_by_info_avatar(info_avatar p_info_avatar)
    {
        this._atlas = mgr_gui.singleton.get_ui_atlas(p_info_avatar.info_atlas);
        this._spritename = p_info_avatar.info_icon;
    }

	/// <summary>
	/// A container counts as valid even before exp is read, because get_exp can fetch exp from it
	/// lazily.
	/// </summary>
	public virtual bool has_valid_exp()
	{
		if (this._exp != -1)
		{
			return true;
		}
		if (null != this._obj_container)
		{
			return true;
		}
		return false;
	}

	/// <summary>
	/// Needs a source for the step and a step above zero. Example: a container at step 0 with
	/// inc_enchant_grade 0 gives false.
	/// </summary>
	public virtual bool has_valid_enchant_step()
	{
		if (this._enchant_step == -1 && null == this._obj_container)
		{
			return false;
		}
		int get_enchant_step = this.get_enchant_step();
		if (0 < get_enchant_step)
		{
			return true;
		}
		return false;
	}

	/// <summary>
	/// Clears only exp and level, so the next reads fetch them again from the container. On a slot
	/// set from an st_avatar with no container, get_exp then returns -1.
	/// </summary>
	public void update_data__exp()
	{
		this._exp = -1;
		this._level = -1;
	}

	public virtual int get_exp()
	{
		if (this._exp != -1)
		{
			return this._exp;
		}
		
		if (null != this._obj_container)
		{
			this._exp = (int)this._obj_container.get_avatar_exp();
		}
		
		return this._exp;
	}

	/// <summary>
	/// The container's level is taken first. It is then replaced by a level computed from exp
	/// whenever _exp is set, including after get_exp has cached exp from the container. Computing
	/// from exp needs _info_avatar.
	/// </summary>
	public virtual int get_level()
	{
		if (this._level != -1)
		{
			return this._level;
		}
		
		if (null != this._obj_container)
		{
			this._level = this._obj_container.get_avatar_level();
		}

		if (this._exp != -1)
		{
			this._level = util_avatar_stat.calculate_level(this._exp, this._info_avatar.info_exp_type);
		}

		return this._level;
	}

	/// <summary>
	/// On a slot set from an st_avatar the step is copied in set_data__st_avatar, so
	/// inc_enchant_grade is not added there.
	/// </summary>
	public virtual int get_enchant_step()
	{
		if (this._enchant_step != -1)
		{
			return this._enchant_step;
		}
		if (null != this._obj_container)
		{
			// inc_enchant_grade is added once, when the value is cached. Changing it later has no
			// effect until _enchant_step is reset, which initialize does when new data is set.
			this._enchant_step = this._obj_container.get_avatar_enchant_step() + inc_enchant_grade;
		}
		return this._enchant_step;
	}

	// initialize
	private void initialize()
	{
		// Not reset here: _is_expand_slot, _locked, _is_last_slot, _update_new,
		// _inc_enchant_grade, _user_info, the click handler, _selected_from and the hp and energy
		// display fields. They carry over to the next data.
		this._avatar_result_stat._valid = false;
		this._obj_container = null;
		this._info_avatar = null;
		this._st_avatar = null;
		this._max_hp = -1;
		this._max_energy = -1;
		this._atlas = null;
		this._spritename = string.Empty;
		this._exp = -1;
		this._level = -1;
		this._enchant_step = -1;
	}

	public void set_data__none()
	{
		this.initialize();
	}

	public void set_data__expand_slot()
	{
		this.initialize();
		this._is_expand_slot = true;
	}

	/// <summary>
	/// An index not in the table returns before initialize, so the slot keeps its previous data.
	/// </summary>
	public void set_data__info_avatar_index(int p_index)
	{
		var info_avatar = table_avatar.singleton.get_avatar(p_index);

		if (info_avatar == null)
			return;

		this.set_data__info_avatar(info_avatar);
	}

	public void set_data__info_avatar(info_avatar p_info_avatar)
	{
		this.initialize();
		this._info_avatar = p_info_avatar;
	}

	/// <summary>
	/// The container must be non-null. It is stored after set_data__info_avatar because initialize,
	/// inside that call, clears _obj_container.
	/// </summary>
	public void set_data__container(obj_container p_container)
	{
		this.set_data__info_avatar(p_container.get_info_avatar());
		this._obj_container = p_container;
	}

	/// <summary>
	/// Exp and enchant step are copied now, so they can be read without a container. Level is then
	/// computed from exp.
	/// </summary>
	public void set_data__st_avatar(st_avatar p_st_avatar)
	{
		this.set_data__info_avatar(p_st_avatar._info_avatar);
		this._st_avatar = p_st_avatar;
		this._exp = (int)p_st_avatar._exp;
		this._enchant_step = (int)p_st_avatar._enchant_step;
	}

	// get_XX
	public string get_name()
	{
		return this._info_avatar.get_name();
	}

	/// <summary>
	/// Looks up the avatar's set and returns its name from the string table, or an empty string
	/// when the set is missing.
	/// </summary>
	public string get_family_info()
	{
		int set_id = this._info_avatar.info_set_id;
		info_avatar_set info_avatar_set = table_avatar.singleton.find_avatar_set(set_id);
		if (info_avatar_set == null)
		{
			return string.Empty;
		}
		return table_string.singleton.get_string_by_key(info_avatar_set.info_name_id);
	}

	// get_sprite
	public void get_frame_sprite_info(ref UISprite p_sprite_frame)
	{
		// Copies the shared normal frame from mgr_gui for every avatar, whatever its grade.
		UISprite sprite_frame_normal = mgr_gui.singleton._avatar_frame_normal;
		p_sprite_frame.atlas = sprite_frame_normal.atlas;
		p_sprite_frame.spriteName = sprite_frame_normal.spriteName;
	}
}
