/*
 * A color tweener that writes its interpolated color into a renderer's materials, and also into
 * the dress-mode items of an obj_avatar when one is linked. By default the color goes into the
 * _property_name property of the materials in _mtl. When _b_change_mtl is true, change_mtl must
 * run first. It replaces the renderer's materials with copies of _change_mtl that keep each
 * original's textures, and the tween then drives those copies' _Color, or their _SliceVal in
 * dissolve mode. return_mtl destroys the copies, puts _mtl back, restores the saved colors and
 * disables the tween. _b_init keeps change_mtl from copying again until return_mtl clears it.
 */
using UnityEngine;

[AddComponentMenu("NGUI/Tween/Tween MatColor")]
public class TweenMatColor : UITweener
{
    #region Duplicated from UITweener (because we need custom properties)

    /// <summary>
    /// Materials written in the default mode and put back by return_mtl. When empty, the setter and
    /// change_mtl fill them from the renderer's current materials.
    /// </summary>
    public Material[] _mtl;
    public bool _b_change_mtl = false;
    /// <summary>
    /// Set by change_mtl after the copies are made and cleared by return_mtl, so a second
    /// change_mtl call does nothing in between.
    /// </summary>
    private bool _b_init = false;
    /// <summary>
    /// Copies made from _change_mtl, one per _mtl entry. They are created in change_mtl and
    /// destroyed in return_mtl.
    /// </summary>
    private Material[] _clone_mtl;
    /// <summary>
    /// Copies made for each of the avatar's dress-mode materials and handed back to it by index.
    /// They are destroyed in return_mtl.
    /// </summary>
    private Material[] _clone_mtl_dm;
    public Material _change_mtl;
    public obj_avatar _ava;

    public Color from = Color.black;
    public Color to = Color.black;
    /// <summary>
    /// Captured in Awake from the renderer material's color when it has _Color. It seeds the copies
    /// and is restored into _Color.
    /// </summary>
    public Color _color_orig = Color.black;
    /// <summary>
    /// Written back into "_add_color" by return_orig_color, return_orig_add_color_dm and OnDisable.
    /// </summary>
    public Color _cl_base = Color.black;
    /// <summary>
    /// Read back from each copy right after its _Color is set to _color_orig, so it ends holding
    /// the last copy's value.
    /// </summary>
    public Color _color_main = Color.black;
    public Color _color = Color.black;
    /// <summary>
    /// Property the clone mode writes the color into.
    /// </summary>
    private string _clone_property_name = "_Color";
    /// <summary>
    /// Property the default mode writes the color into.
    /// </summary>
    public string _property_name = "_add_color";
    /// <summary>
    /// In clone mode, sends the color's alpha into _SliceVal instead of writing the whole color.
    /// </summary>
    public bool _b_dissolve = false;


    private void Awake()
    {
        // Only reads the color when a renderer and material exist and the material has _Color;
        // otherwise _color_orig stays black.
        if(null != GetComponent<Renderer>() && null != GetComponent<Renderer>().material)
        {
            if(GetComponent<Renderer>().material.HasProperty("_Color"))
            {
                _color_orig = GetComponent<Renderer>().material.color;
            }
        }
    }

    private void Start()
    {
    }

    /// <summary>
    /// Tween's current value.
    /// </summary>
    public Color cachedValue
    {
        get
        {
            // Returns the last value given to the setter, not a value read back from any material.
            return _color;
        }

        set
        {
            // Fills _mtl from the renderer the first time a value is set while it is empty.
            if(_mtl.Length <= 0)
            {
                _mtl = GetComponent<Renderer>().materials;
            }

            // _mtl이 0보다 크고 enabled 된 상태면.. 
            if ( _mtl.Length > 0 && enabled)
            {
                // Default mode: writes to the original materials.
                if (!_b_change_mtl)
                {
                    _color = value;
                    // Writes only while the renderer's first material is still _mtl[0]. If the
                    // renderer holds other materials, such as the copies, _color is stored but
                    // nothing is written.
                    if( GetComponent<Renderer>().materials[0] == _mtl[0] )
                    {
                        for (int i = 0; i < _mtl.Length; i++)
                        {
                            _mtl[i].SetColor(_property_name, _color);
                        }
                        if(null != _ava)
                        {
                            _ava.set_dm_item_color(_property_name, _color);
                        }
                    }
                }
                else 
                {
                    // Clone mode: if change_mtl has not run, both copy arrays are null and only
                    // _color is stored.
                    _color = value;
                    if (null != _clone_mtl && _clone_mtl.Length > 0 )
                    {
                        for (int i = 0; i < _clone_mtl.Length; i++)
                        {
                            if(_b_dissolve)
                            {
                                if( _clone_mtl[i].HasProperty("_SliceVal") )
                                {
                                    // The alpha channel alone drives the dissolve. For example,
                                    // tweening alpha from 0 to 1 sweeps _SliceVal from 0 to 1.
                                    float f = _color.a;
                                    _clone_mtl[i].SetFloat("_SliceVal", f);
                                }
                            }
                            else
                            {
                                _clone_mtl[i].SetColor(_clone_property_name, _color);
                            }
                        }
                    }
                    if (null != _clone_mtl_dm && _clone_mtl_dm.Length > 0)
                    {
                        for (int i = 0; i < _clone_mtl_dm.Length; i++)
                        {
                            if (_b_dissolve)
                            {
                                if (_clone_mtl_dm[i].HasProperty("_SliceVal"))
                                {
                                    float f = _color.a;
                                    _clone_mtl_dm[i].SetFloat("_SliceVal", f);
                                }
                            }
                            else
                            {
                                _clone_mtl_dm[i].SetColor(_clone_property_name, _color);
                            }
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Tween's current value.
    /// </summary>
    [System.Obsolete("Use 'value' instead")]
    public Color color { get { return this.value; } set { this.value = value; } }

    /// <summary>
    /// Tween's current value.
    /// </summary>

    public Color value { get { return cachedValue; } set { cachedValue = value; } }

    /// <summary>
    /// Tween the value.
    /// </summary>

    protected override void OnUpdate(float factor, bool isFinished)
    {
        // Color.Lerp works per channel. At factor 0.5 between black (0,0,0,1) and white (1,1,1,1)
        // it gives (0.5,0.5,0.5,1).
        value = Color.Lerp(from, to, factor);
    }

    /// <summary>
    /// Start the tweening operation.
    /// </summary>

    static public TweenMatColor Begin(GameObject go, float duration, Color color)
    {
        // The start color is the cached _color, which is black until a value has been set, not the
        // material's actual color.
        TweenMatColor comp = UITweener.Begin<TweenMatColor>(go, duration);
        comp.from = comp.value;
        comp.to = color;
        if (duration <= 0f)
        {
            // The setter writes only while the component is enabled, so the final color is applied
            // before the component is disabled.
            comp.Sample(1f, true);
            comp.enabled = false;
        }
        return comp;
    }


    /// <summary>
    /// Set the 'from' value to the current one.
    /// </summary>

    public override void SetStartToCurrentValue() { from = value; }

    /// <summary>
    /// Set the 'to' value to the current one.
    /// </summary>

    public override void SetEndToCurrentValue() { to = value; }
    #endregion

    #region Myself

    public Color get_main_color()
    {
        return _color_main;
    }

    /// <summary>
    /// Needs _b_change_mtl to be true and does nothing once _b_init is set. Pass the avatar here so
    /// that later color writes and restores reach its dress-mode items.
    /// </summary>
    public void change_mtl(obj_avatar p_ava)
    {
        if(!_b_change_mtl)
        {
            return;
        }

        if (_b_init)
        {
            return;
        }

        // 매트리얼을 구해 놓고 
        SkinnedMeshRenderer smr = null;
        MeshRenderer mr = null;
        if (_mtl.Length <= 0)
        {
            _mtl = GetComponent<Renderer>().materials;
        }


        _clone_mtl = new Material[_mtl.Length];
        for (int i = 0; i < _clone_mtl.Length; i++)
        {
            // Each copy takes its textures from the matching original, and its _Color starts at
            // the saved original color.
            _clone_mtl[i] = clone_mtl(_change_mtl, _mtl[i]);
            _clone_mtl[i].SetColor(_clone_property_name, _color_orig);
            _color_main = _clone_mtl[i].GetColor(_clone_property_name);
        }

        // dress mode의 mat 해둔것을 바꾸어준다 
        if(p_ava != null && p_ava._lst_dm_mtl.Count > 0)
        {
            // The avatar's stored dress-mode materials are replaced by copies, index for index.
            _clone_mtl_dm = new Material[p_ava._lst_dm_mtl.Count];
            for(int i=0; i < _clone_mtl_dm.Length; i++)
            {
                _clone_mtl_dm[i] = clone_mtl(_change_mtl, p_ava._lst_dm_mtl[i]);
                p_ava.set_dm_item_mtl(i, _clone_mtl_dm[i]);
            }
        }


        // The copies are assigned through SkinnedMeshRenderer, MeshRenderer and the base Renderer
        // alike, so whichever kind is present ends up showing them.
        smr = gameObject.GetComponent<SkinnedMeshRenderer>();
        if (null != smr)
        {
            smr.materials = _clone_mtl;
        }
        mr = gameObject.GetComponent<MeshRenderer>();
        if (null != mr)
        {
            mr.materials = _clone_mtl;
        }

        GetComponent<Renderer>().materials = _clone_mtl;
        _ava = p_ava;
        _b_init = true;
        // Sets _color_orig again on the copies, and for the first time on the dress-mode copies,
        // which the earlier loop left uncolored.
        if(_clone_mtl != null && _clone_mtl.Length > 0)
        {
            for (int i = 0; i < _clone_mtl.Length; i++)
            {
                _clone_mtl[i].SetColor(_clone_property_name, _color_orig);
            }
        }

        if (_clone_mtl_dm != null && _clone_mtl_dm.Length > 0)
        {
            for (int i = 0; i < _clone_mtl_dm.Length; i++)
            {
                _clone_mtl_dm[i].SetColor(_clone_property_name, _color_orig);
            }
        }
    }


    /// <summary>
    /// Destroys every copy and clears both flags, so a later change_mtl needs _b_change_mtl set
    /// again. It then restores _mtl on all renderer kinds and resets the colors. Turning enabled
    /// off also runs OnDisable, which writes _add_color once more.
    /// </summary>
    public void return_mtl()
    {
        if(_clone_mtl != null && _clone_mtl.Length > 0)
        {
            for( int i=0; i < _clone_mtl.Length; i++)
            {
                GameObject.DestroyObject(_clone_mtl[i]);
            }
        }
        if (_clone_mtl_dm != null && _clone_mtl_dm.Length > 0)
        {
            for (int i = 0; i < _clone_mtl_dm.Length; i++)
            {
                GameObject.DestroyObject(_clone_mtl_dm[i]);
            }
        }
        _clone_mtl_dm = null;
        _clone_mtl = null;
        _b_init = false;
        _b_change_mtl = false;
        SkinnedMeshRenderer smr = gameObject.GetComponent<SkinnedMeshRenderer>();
        if (null != smr)
        {
            smr.materials = _mtl;
        }
        MeshRenderer mr = gameObject.GetComponent<MeshRenderer>();
        if (null != mr)
        {
            mr.materials = _mtl;
        }
        GetComponent<Renderer>().materials = _mtl;
        return_orig_color();
        enabled = false;
    }

    /// <summary>
    /// Puts _Color back to _color_orig and "_add_color" back to _cl_base, on _mtl and on the
    /// avatar's dress-mode items.
    /// </summary>
    public void return_orig_color()
    {
        // 원래 색으로 돌린다. 
        if (_mtl.Length > 0)
        {
            for (int i = 0; i < _mtl.Length; i++)
            {
                _mtl[i].SetColor("_Color", _color_orig);
                _mtl[i].SetColor("_add_color", _cl_base);
            }
        }
        if(null != _ava)
        {
            _ava.set_dm_item_color("_Color", _color_orig);
            _ava.set_dm_item_color("_add_color", _cl_base);
        }
    }

    /// <summary>
    /// Resets only the avatar's dress-mode "_add_color" and leaves _mtl untouched.
    /// </summary>
    public void return_orig_add_color_dm()
    {
        if (null != _ava)
        {
            _ava.set_dm_item_color("_add_color", _cl_base);
        }
    }

    /// <summary>
    /// Replaces each _mtl ramp texture with a "_b" variant taken from p_mtl, chosen by the current
    /// texture's name. The monster name is checked before the plain one because
    /// "TG_Ramp_Unity_monster" also contains "TG_Ramp_Unity". Ramps that match no name are left as
    /// they are.
    /// </summary>
    public void request_game_mtl(Material p_mtl)
    {
        if (_mtl.Length > 0)
        {
            for (int i = 0; i < _mtl.Length; i++)
            {
                if (_mtl[i].HasProperty("_Ramp"))
                {
                    Texture tex = _mtl[i].GetTexture("_Ramp");
                    if (null != tex)
                    {
                        if (tex.name.Contains("TG_Ramp_Unity_monster"))
                        {
                            _mtl[i].SetTexture("_Ramp", p_mtl.GetTexture("_Ramp_mon_b"));
                        }
                        else if (tex.name.Contains("TG_Ramp_Unity"))
                        {
                            _mtl[i].SetTexture("_Ramp", p_mtl.GetTexture("_Ramp_b"));
                        }
                        else if (tex.name.Contains("TG_Ramp_test"))
                        {
                            _mtl[i].SetTexture("_Ramp", p_mtl.GetTexture("_Ramp_test_b"));
                        }
                        else if (tex.name.Contains("TG_Ramp_reflect"))
                        {
                            _mtl[i].SetTexture("_Ramp", p_mtl.GetTexture("_Ramp_reflect_b"));
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// The reverse of request_game_mtl: the same name checks, in the same order, pick the variants
    /// without "_b" from p_mtl.
    /// </summary>
    public void request_return_mtl(Material p_mtl)
    {
        if (_mtl.Length > 0)
        {
            for (int i = 0; i < _mtl.Length; i++)
            {
                if (_mtl[i].HasProperty("_Ramp"))
                {
                    Texture tex = _mtl[i].GetTexture("_Ramp");
                    if (null != tex)
                    {
                        if (tex.name.Contains("TG_Ramp_Unity_monster"))
                        {
                            _mtl[i].SetTexture("_Ramp", p_mtl.GetTexture("_Ramp_mon"));
                        }
                        else if (tex.name.Contains("TG_Ramp_Unity"))
                        {
                            _mtl[i].SetTexture("_Ramp", p_mtl.GetTexture("_Ramp"));
                        }
                        else if (tex.name.Contains("TG_Ramp_test"))
                        {
                            _mtl[i].SetTexture("_Ramp", p_mtl.GetTexture("_Ramp_test"));
                        }
                        else if (tex.name.Contains("TG_Ramp_reflect"))
                        {
                            _mtl[i].SetTexture("_Ramp", p_mtl.GetTexture("_Ramp_reflect"));
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Returns a new instance of p_copy that takes _MainTex from p_orig, and _AlphaTex when both
    /// have it. _SpecTex is also filled with the original's _MainTex. With a null p_orig it returns
    /// an unchanged copy.
    /// </summary>
    Material clone_mtl(Material p_copy, Material p_orig)
    {
        Material mtl = GameObject.Instantiate(p_copy);
        Material old_mtl = p_orig;
        if (null != old_mtl)
        {
            mtl.SetTexture("_MainTex", old_mtl.GetTexture("_MainTex"));
            if (mtl.HasProperty("_AlphaTex") && old_mtl.HasProperty("_AlphaTex"))
            {
                mtl.SetTexture("_AlphaTex", old_mtl.GetTexture("_AlphaTex"));
            }
            if( mtl.HasProperty("_SpecTex") )
            {
                mtl.SetTexture("_SpecTex", old_mtl.GetTexture("_MainTex"));
            }
            
        }
        return mtl;
    }

    /// <summary>
    /// Whenever the component is disabled, including at the end of return_mtl, "_add_color" on _mtl
    /// and the avatar goes back to _cl_base.
    /// </summary>
    private void OnDisable()
    {
        for (int i = 0; i < _mtl.Length; i++)
        {
            _mtl[i].SetColor("_add_color", _cl_base);
        }
        if (null != _ava)
        {
            _ava.set_dm_item_color("_add_color", _cl_base);
        }
    }

    /// <summary>
    /// Leaves dissolve mode and sets _SliceVal to 0 on every copy that has it. The tween then goes
    /// back to writing _Color.
    /// </summary>
    public void return_dissolve()
    {
        _b_dissolve = false;
        if (_clone_mtl != null && _clone_mtl.Length > 0)
        {
            for (int i = 0; i < _clone_mtl.Length; i++)
            {
                if (_clone_mtl[i].HasProperty("_SliceVal") )
                {
                    float f = 0f;
                    _clone_mtl[i].SetFloat("_SliceVal", f);
                }
            }
        }
        if (_clone_mtl_dm != null && _clone_mtl_dm.Length > 0)
        {
            for (int i = 0; i < _clone_mtl_dm.Length; i++)
            {
                if (_clone_mtl_dm[i].HasProperty("_SliceVal"))
                {
                    float f = 0f;
                    _clone_mtl_dm[i].SetFloat("_SliceVal", f);
                }
            }
        }
    }
    #endregion
}
