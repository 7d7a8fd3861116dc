/*
 * Central audio player reached through the static singleton set in Awake. Awake adds two looping
 * music sources that take turns on each track change, three dedicated sources for button,
 * shop-voice and effect sounds, and a pool of one-shot sources for effects. Sounds are requested
 * either by resource id, resolved through table_resource and mgr_resource, or by clip from the
 * inspector lists. The mute flags are read on each request, so changing them affects only later
 * calls; sounds already playing keep going, except that muted background music is stopped by
 * play_bgmusic. mgr_utill_ref adds static queries on the saved panel type and on characters by
 * friendship.
 */
using UnityEngine;
using System.Collections.Generic;
using Lidgren.Network;
public class mgr_sound : MonoBehaviour
{
    /// <summary>
    /// Mirrors the default values of the *_bg_idx fields; the play_*_bgmusic helpers below pass
    /// those int fields, not this enum.
    /// </summary>
    public enum e_bg_index
    {
        lobby = 83000000,
        shop = 83000014,
        collection = 83000015,
        ranking = 83000016,
        hero = 83000017,
        inven = 83000018,
        quest = 83000019,
        daily_mission = 83000020,
        worldmap = 83000021,
        square = 83000022,
        time_crack = 83000023,
        arena = 83000024,
        crusader = 83000025,
        personal_siege = 83000026,
        outland = 83000027,
        guild = 83000028,
        training = 83000029,
    }

    /// <summary>
    /// Copied into defaultClip in Awake, which is what name lookups return when no clip matches.
    /// </summary>
    public AudioClip edx_defaultClip;
    public AudioClip defaultClip;
    public AudioClip _bgm_certify;

    public List<AudioClip> btnClips;
    public List<AudioClip> barClips;
    public List<AudioClip> shopClips;
    public List<AudioClip> recommandClips;

    public List<AudioClip> shootingArrowsClips = new List<AudioClip>();
    public List<AudioClip> hitArrowsClips = new List<AudioClip>();
    public List<AudioClip> mobidleClips = new List<AudioClip>();
    public List<AudioClip> mobdeadClips = new List<AudioClip>();
    public List<AudioClip> mobhitClips = new List<AudioClip>();


    /// <summary>
    /// The two music sources alternate: a crossfade starts the new track on whichever one is not
    /// current and then makes it current.
    /// </summary>
    AudioSource musicAudioSourceA;
    AudioSource musicAudioSourceB;
    AudioSource currentMusicAudioSource;
    AudioSource button_click_AudioSource;
    AudioSource shop_npc_AudioSource;
    AudioSource effect_AudioSource;
    AudioSource[] sfxAudioSourceArray;

    public List<AudioClip> sfxClips = new List<AudioClip>();
    public List<AudioClip> musicClips = new List<AudioClip>();

    public float musicVolume = 1f;
    public float fadeTime = 3f;

    public float _sfx_volume = 1.0f;

    /// <summary>
    /// Read only in Awake, so changing it later does not resize the pool; it must be at least 1
    /// because get_source_from_pool falls back to index 0.
    /// </summary>
    public int _pool_size = 8;
    
    /// <summary>
    /// Resource ids handed to play_bgmusic and resolved through table_resource; being public, they
    /// can be overridden in the inspector.
    /// </summary>
    public int _lobby_bg_idx = 83000000;
    public int _shop_bg_idx = 83000014;
    public int _collection_bg_idx = 83000015;
    public int _ranking_bg_idx = 83000016;
    public int _hero_bg_idx = 83000017;
    public int _inven_bg_idx = 83000018;
    public int _quest_bg_idx = 83000019;
    public int _daily_mission_bg_idx = 83000020;
    public int _worldmap_bg_idx = 83000021;
    public int _square_bg_idx = 83000022;
    public int _time_crack_bg_idx = 83000023;
    public int _arena_bg_idx = 83000024;
    public int _crusader_bg_idx = 83000025;
    public int _personal_siege_bg_idx = 83000026;
    public int _outland_bg_idx = 83000027;
    public int _guild_bg_idx = 83000028;
    public int _training_bg_idx = 83000029;

    public bool muteAllSound;
    public bool muteMusic;
    public bool muteSfx;
    /// <summary>
    /// Checked only by play_bgmusic and the two-argument do_music_play, which stop the current
    /// music instead of starting new music.
    /// </summary>
    public bool muteBgMusic;
    public bool muteCharSnd;

    private List<AudioSource> _lst_pool = new List<AudioSource>();

    /// <summary>
    /// Filled by createSet; Dictionary.Add throws on a duplicate set name.
    /// </summary>
    private Dictionary<string, string[]> _sfx_sets = new Dictionary<string, string[]>();

    /// <summary>
    /// Scratch interrupt list shared by the shorter play_sfx overloads, which clear it first so no
    /// names carry over between calls.
    /// </summary>
    public List<string> _lst_temp = new List<string>();

    static mgr_sound m_singleton = null;
    public static mgr_sound singleton { get { return m_singleton; } }

    private void OnDestroy()
    {
    }

    void Awake()
    {
        // The last instance to wake becomes the singleton; before any Awake runs, singleton
        // returns null.
        m_singleton = this;

        defaultClip = edx_defaultClip;

        musicAudioSourceA = gameObject.AddComponent<AudioSource>();
        musicAudioSourceB = gameObject.AddComponent<AudioSource>();
        musicAudioSourceA.volume = musicAudioSourceB.volume = musicVolume;
        musicAudioSourceA.loop = musicAudioSourceB.loop = true;

        // Music always starts on source A, and each crossfade flips between A and B after that.
        currentMusicAudioSource = musicAudioSourceA;

        button_click_AudioSource = gameObject.AddComponent<AudioSource>();
        shop_npc_AudioSource = gameObject.AddComponent<AudioSource>();
        effect_AudioSource = gameObject.AddComponent<AudioSource>();

        for (int i = 0; i < _pool_size; i++)
        {
            _lst_pool.Add(gameObject.AddComponent<AudioSource>());
        }
       
    }


    /// <summary>
    /// Returns the first idle pooled source. When all are busy, slot 0 is stopped and reused, so
    /// with eight sources a ninth overlapping effect cuts off whatever slot 0 was playing.
    /// </summary>
    AudioSource get_source_from_pool()
    {

        foreach (AudioSource item in _lst_pool)
        {
            if (!item.isPlaying)
            {
                return item;
            }
        }
        _lst_pool[0].Stop();
        return (_lst_pool[0]);
    }



    public void pull_arrow()
    {
        play_sfx(sfxClips[0]);
    }

    /// <summary>
    /// These index helpers do no bounds check; an index outside the list throws
    /// ArgumentOutOfRangeException.
    /// </summary>
    public void play_shoot_arrow_sound(int p_idx)
    {
        play_sfx(shootingArrowsClips[p_idx]);
    }

    public void play_hit_arrow_sound(int p_idx)
    {
        play_sfx(hitArrowsClips[p_idx]);
    }
    public void play_hit_monster_sound(int p_idx)
    {
        play_sfx(mobhitClips[p_idx]);
    }

    public void play_dead_monster_sound(int p_idx)
    {
        play_sfx(mobdeadClips[p_idx]);
    }

    public void play_gacha_shop_npc_sound()
    {
        if (barClips.Count <=0)return;

        // Random.Range with int bounds excludes the upper bound, so idx runs from 0 to Count - 1.
        int idx = UnityEngine.Random.Range(0, barClips.Count);

        // All NPC voices share one source, so a new line replaces any voice still playing.
        if(!muteSfx) do_npc_play(barClips[idx], 1f, false);
    }
    

    public void play_noarmal_shop_npc_sound()
    {
        if(shopClips.Count <=0) return;

        int idx  = UnityEngine.Random.Range(0,shopClips.Count);
        if (!muteSfx) do_npc_play(shopClips[idx], 1f, false);
    }

    public void play_recommand_shop_npc_sound(int _idx)
    {
        if (recommandClips.Count <= 0) return;

        // The Count check only rules out an empty list; _idx itself is not checked against it.
        if (!muteSfx)
            do_npc_play(recommandClips[_idx], 1f, false);
    }

    public void play_btn_click_sound()
    {
        if(btnClips.Count <=0)return;

        // Button-type sounds use the three-argument do_music_play and its dedicated button source,
        // so they are also silenced by muteMusic and muteAllSound, and each one cuts off the
        // previous.
        if (!muteSfx)do_music_play(btnClips[0], 1f, false);
    }

    public void play_battle_star_result_sound()
    {
        if(btnClips.Count <=0)return;
        // Needs at least three entries in btnClips; the Count check only guards an empty list.
        if (!muteSfx) do_music_play(btnClips[2], 1f, false);
    }

    public void play_panel_finish_sound()
    {
        if(btnClips.Count <=0)return;
        if (!muteSfx) do_music_play(btnClips[1], 1f, false);
    }

    public void play_battle_defeat_sound()
    {
        if(btnClips.Count <=0)return;

        if (!muteSfx)
        {
            // This helper alone tolerates a null slot, but it still needs at least four entries.
            if(btnClips[3] == null) return;
            do_music_play(btnClips[3], 1f, false);
        }
    }

    public void play_music(int p_res,bool p_loop)
    {
        play_music(p_res, musicVolume, p_loop);
    }

    public void play_lobby_bgmusic()
    {
        play_bgmusic(_lobby_bg_idx, true);        
    }
    public void play_shop_bgmusic()
    {
        play_bgmusic(_shop_bg_idx, true);
    }
    public void play_collection_bgmusic()
    {
        play_bgmusic(_collection_bg_idx, true);        
    }
    public void play_quest_bgmusic()
    {
        play_bgmusic(_quest_bg_idx, true);        
    }
    public void play_daily_mission_bgmusic()
    {
        play_bgmusic(_daily_mission_bg_idx, true);
    }
    public void play_worldmap_bgmusic()
    {
        play_bgmusic(_worldmap_bg_idx, true);        
    }
    public void play_square_bgmusic()
    {
        play_bgmusic(_square_bg_idx, true);        
    }
    
    public void play_guild_bgmusic()
    {
        play_bgmusic(_guild_bg_idx, true);
    }

    public void play_bgmusic(int p_res, bool p_loop= true)
    {
        // Muting background music stops the current track instead of only skipping the new one.
        if (muteBgMusic)
        {
            stop_music();
            return;
        }

        play_music(p_res, musicVolume, p_loop);
    }

    /// <summary>
    /// Loads the clip by id, then keeps the current track, switches sources, or starts the idle
    /// current source. The comparison is by clip name, so requesting the lobby id while the lobby
    /// track plays does nothing and the music does not restart.
    /// </summary>
    public void play_music(int p_res, float volume, bool p_loop = true)
    {
        if (!muteAllSound && !muteMusic)
        {
            AudioClip musicClip = load_audio_clip(p_res);
            if (musicClip == null)
            {
                return;
            }
            if (currentMusicAudioSource.isPlaying)
            {
                if (currentMusicAudioSource.clip.name == musicClip.name)
                {
                    return;
                }
                // A different track while one plays: the old source is stopped and the other
                // source starts at the target volume straight away.
                do_music_crossfade(musicClip, volume, p_loop);
            }
            else
            {
                // Nothing is playing, so the current source is reused without a swap.
                do_music_play(musicClip, 0f, volume, p_loop);
            }
        }
    }

    void do_music_crossfade(AudioClip musicClip, float endVolume, bool p_loop)
    {
        do_music_crossfade(musicClip, 0f, endVolume, p_loop);
    }
    void do_music_crossfade(AudioClip musicClip, float startVolume, float endVolume, bool p_loop)
    {
        // The outgoing source is stopped at once and the incoming one begins at endVolume.
        fadeout_music(currentMusicAudioSource);
        // After this call the roles are swapped, so consecutive track changes alternate A, B, A.
        AudioSource audioSourceA = currentMusicAudioSource == musicAudioSourceA ? musicAudioSourceB : musicAudioSourceA;
        audioSourceA.loop = p_loop;
        audioSourceA.clip = musicClip;
        audioSourceA.volume = endVolume;
        audioSourceA.Play();
        currentMusicAudioSource = audioSourceA;
    }

    /// <summary>
    /// Replaces whatever the current music source holds and restarts it from the beginning, with no
    /// same-clip check.
    /// </summary>
    public void do_music_play(AudioClip musicClip, float startVolume,float endVolume , bool p_loop = true)
    {
        currentMusicAudioSource.clip = musicClip;
        currentMusicAudioSource.volume = endVolume;
        currentMusicAudioSource.loop = p_loop;
        currentMusicAudioSource.Play();
    }

    /// <summary>
    /// This three-argument overload drives button_click_AudioSource, not the music pair; a bool
    /// third argument selects it over the four-argument form.
    /// </summary>
    public void do_music_play(AudioClip musicClip, float volume, bool loop)
    {

        if (musicClip == null) return;

        if (!muteAllSound && !muteMusic)
        {
            button_click_AudioSource.clip = musicClip;
            button_click_AudioSource.volume = volume;
            button_click_AudioSource.loop = loop;
            button_click_AudioSource.Play();
        }
    }

    public void do_npc_play(AudioClip musicClip, float volume, bool loop)
    {
        if (musicClip == null) return;

        if (!muteAllSound && !muteMusic)
        {
            shop_npc_AudioSource.clip = musicClip;
            shop_npc_AudioSource.volume = volume;
            shop_npc_AudioSource.loop = loop;
            shop_npc_AudioSource.Play();
        }
    }

    public void stop_npc_sound()
    {
        shop_npc_AudioSource.Stop();
    }

    /// <summary>
    /// Always loops and plays on the current music source, skipping the same-clip check that
    /// play_music makes.
    /// </summary>
    public void do_music_play(AudioClip musicClip, float volume)
    {
        if (muteBgMusic)
        {
            stop_music();
            return;
        }
        if (!muteAllSound && !muteMusic)
        {
            do_music_play(musicClip, 0f, volume, true);
        }
    }

    public void stop_music()
    {
        currentMusicAudioSource.Stop();
    }

    public void fadeout_music()
    {
        fadeout_music(currentMusicAudioSource);
    }


    /// <summary>
    /// Stops at once; a null source or one with no clip is left alone.
    /// </summary>
    public void fadeout_music(AudioSource musicSource)
    {

        if (musicSource == null || musicSource.clip == null) return;

        musicSource.Stop();


    }

    public void createSet(string setName, string[] clipNames)
    {
        _sfx_sets.Add(setName, clipNames);
    }

    public void playRandomSfxFromSet(string setName)
    {
        playRandomSfxFromSet(setName, _sfx_volume);
    }

    public void playRandomSfxFromSet(string setName, float volume)
    {
        if (!muteAllSound && !muteSfx)
        {
        }
    }

    public void play_sfx( int p_res )
    {
        play_sfx( p_res, _sfx_volume );
    }
    /// <summary>
    /// The volume argument is passed on as given.
    /// </summary>
    public void play_sfx( int p_res, float volume )
    {
        play_sfx(p_res, volume, e_sound_interrupt.DontCare );
    }
    public void play_sfx( int p_res, float volume, e_sound_interrupt interruptType )
    {
        // With the list cleared, the Interrupt mode can only stop other copies of the same clip.
        _lst_temp.Clear();
        play_sfx(p_res,volume, interruptType,ref _lst_temp);
    }
    public void play_sfx( int p_res , float volume, e_sound_interrupt interruptType, ref List<string> p_lst )
    {
        // An unknown id or a non-audio asset yields null, and the request is dropped without
        // error.
        AudioClip soundClip = load_audio_clip( p_res );
        if ( null == soundClip )
            return;

        play_sfx( soundClip, volume, interruptType, ref p_lst );
    }

    public void play_sfx( AudioClip p_clip, float p_volume )
    {
        _lst_temp.Clear();
        play_sfx(p_clip, p_volume, e_sound_interrupt.DontCare, ref _lst_temp);
    }

    public void play_sfx( AudioClip p_clip, float p_volume, e_sound_interrupt p_type , ref List<string> p_lst_interrupt  )
    {
        if ( !muteAllSound && !muteSfx)
        {
            // DontCare always takes a new voice, so a clip can overlap itself; DontInterrupt skips
            // while the clip plays; Interrupt restarts it and stops the listed sounds; the last
            // mode keeps a playing copy but still stops the listed sounds.
            switch ( p_type )
            {
                case e_sound_interrupt.DontCare:
                    play( p_clip, p_volume );
                    break;
                case e_sound_interrupt.DontInterrupt:
                    if ( !is_playing_sfx( p_clip ) )
                    {
                        play( p_clip, p_volume );
                    }
                    break;
                case e_sound_interrupt.Interrupt:
                    if ( is_playing_sfx( p_clip ) )
                    {
                        // The old copy is stopped before play chooses a source, so that source
                        // counts as idle and can be reused.
                        get_playing_sfx( p_clip ).Stop();
                        stop_playing_sound_lst( p_lst_interrupt , p_clip.name);
                        play( p_clip, p_volume );
                    }
                    else
                    {
                        stop_playing_sound_lst( p_lst_interrupt, p_clip.name );
                        play( p_clip, p_volume );
                    }
                    break;
                case e_sound_interrupt.DontInterruptButInterruptOthers:
                    if ( !is_playing_sfx( p_clip ) )
                    {
                        play( p_clip, p_volume );
                    }
                    stop_playing_sound_lst( p_lst_interrupt , p_clip.name);
                    break;
            }
        }
    }

    void stop_playing_sound_lst( List<string> _lst_interrupt , string callingSoundName )
    {
        if (_lst_interrupt.Count > 0)
        {
            foreach (string name in _lst_interrupt)
            {
                // Matching is by substring: for a calling sound named "arrow_hit_02", a list entry
                // "arrow_hit" is skipped, so a sound never stops a name contained in its own.
                if (callingSoundName.Contains(name)) continue;

                AudioClip interrupt_clip = findClosestAudioInListByName(name);
                if (is_playing_sfx(interrupt_clip))  get_playing_sfx(interrupt_clip).Stop();
            }
        }
    }

    public bool is_playing_sfx( AudioClip soundClip)
    {
        // Only pooled sources are searched; the music, button, NPC and effect sources are never
        // reported.
        foreach (AudioSource item in _lst_pool)
        {
            if (item.clip == soundClip && item.isPlaying)
            {
                return true;
            }
        }
        return false;
    }
    public AudioSource get_playing_sfx(AudioClip soundClip)
    {
        // Returns the first pooled source holding the clip whether or not it still plays, and null
        // when none does.
        foreach (AudioSource item in _lst_pool)
            if (item.clip == soundClip)
                return item;
        return null;
    }

    public void play_sfx( AudioClip p_clip )
    {
        if ( !muteAllSound && !muteSfx)
        {
            _lst_temp.Clear();
            play_sfx(p_clip, _sfx_volume, e_sound_interrupt.DontCare, ref _lst_temp);
        }
    }

    public void stop_sfx( AudioClip p_clip )
    {
        // Stops only the first matching playing source; other overlapping copies of the same clip
        // keep playing.
        foreach (AudioSource item in _lst_pool)
        {
            if (item.clip == p_clip && item.isPlaying)
            {
                item.Stop();
                return;
            }
                
        }
    }

    public AudioClip get_sfx_by_name(string name)
    {
        return find_audio_in_list_by_name(name, sfxClips);
    }


    /// <summary>
    /// Linear search by exact name; a miss returns defaultClip rather than null, so get_sfx_by_name
    /// callers cannot tell a miss from a real clip.
    /// </summary>
    AudioClip find_audio_in_list_by_name(string name, List<AudioClip> theList)
    {
        foreach (AudioClip musicClip in theList)
        {
            if (musicClip.name == name)
            {
                return musicClip;
            }
        }
        return defaultClip;
    }


    public AudioClip load_audio_clip( int p_res )
    {        
        // Resource id to table entry (bundle and asset name) to asset loaded by mgr_resource; the
        // as-cast gives null when the asset is not an AudioClip.
        data_resource d = table_resource.singleton.find_info(p_res);
        if (d == null) return null;
        
        AudioClip module = mgr_resource.singleton.Load(d._bundle_name, d._name) as AudioClip;
        return module;
    }

    public AudioClip load_audio_clip_by_path(string p_res_path)
    {        
        // Path lookups always use the "_sound_" bundle; a failed load is logged and returns null.
        Object obj = mgr_resource.singleton.Load("_sound_", p_res_path);
        if (null == obj)
        {
            Debug.Log(string.Format("load_audio_clip  {0} ", p_res_path));
            return null;
        }
        AudioClip module = obj as AudioClip;
        return module;
    }

    void play( AudioClip clip, float volume )
    {
        AudioSource source = get_source_from_pool();
        source.volume = volume;
        source.clip = clip;
        source.Play();
        // Setting loop after Play still applies to the running playback, so pooled effects play
        // once even if the source looped earlier.
        source.loop = false;
    }

    AudioClip findClosestAudioInListByName(string clipName)
    {
        return null;
    }
    /// <summary>
    /// The single effect source means a new effect replaces the previous one, and a looping effect
    /// continues until stop_effect_sound.
    /// </summary>
    public void do_effect_sound_play(int p_res, bool loop, float volume = 1.0f)
    {
        AudioClip rr = load_audio_clip(p_res);
        if (rr == null)
        {
            return;
        }
        if (!muteAllSound && !muteSfx)
        {
            effect_AudioSource.clip = rr;
            effect_AudioSource.volume = volume;
            effect_AudioSource.loop = loop;
            effect_AudioSource.Play();
        }
    }
    
    public void stop_effect_sound()
    {
        if (null != effect_AudioSource) effect_AudioSource.Stop();
    }
}

public class mgr_utill_ref
{
    static public bool is_pvp_contents()
    {
        // Reads the panel info saved on the blackboard; with none saved the answer is false.
        ui_panel_info info = mgr_blackboard.singleton._save_pl_info;
        if (info != null)
        {
            if (info._e_type == ui_panel_info.e_type._pvp
            || info._e_type == ui_panel_info.e_type._tpvp
            || info._e_type == ui_panel_info.e_type._siege
            || info._e_type == ui_panel_info.e_type._crusader

            || info._e_type == ui_panel_info.e_type._personal_siege)
            {
                return true;
            }
        }
        return false;
    }

    static public bool get_char_all_by_friendship(e_friendship p_e_val , ref List<obj_container > p_lst)
    {
        bool ret =    false;
        // The result only reflects whether p_lst holds any items after mgr_quest has filled it.
        mgr_quest.singleton.get_char_of_dead_by_friendsihp( p_e_val , ref p_lst );
        if ( p_lst.Count > 0)
        {
            ret = true;
        }
        
        return ret;
    }

    static public bool get_char_all_no_constrain_by_friendship(e_friendship p_e_val , ref List<obj_container > p_lst)
    {
        bool ret = false;
        mgr_quest.singleton.get_char_by_friendship_no_constrain(p_e_val, ref p_lst);
        if (p_lst.Count > 0)
        {
            ret = true;
        }

        return ret;
    }

}
