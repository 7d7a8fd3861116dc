using UnityEngine;
using Lidgren.Network;

/// <summary>
/// Character stats and identity, plus the network packing of them.
/// </summary>
public class obj_property : MonoBehaviour 
{

  public GameObject          owner;
  
  //  for character property        
  public string              m_str_name = string.Empty;      // 캐릭터 이름  
  public bool                is_self;                        // 컨트롤할 대상에 대한 식별  
  public string              m_str_nicname = string.Empty;
  public string              m_str_user_id = string.Empty;
  public GameObject          ui_hp;
  public bool                m_b_ui_bar = true;              // 이 캐릭터는 UI바를 보여줄 것인가
  public e_obj_type          obj_type;   // 캐릭터 타입
  public e_obj_grade         m_obj_grade;
  public e_obj_move_type     m_obj_move_type;
  public e_obj_material      m_obj_material;
  public e_obj_class         m_obj_class = e_obj_class._e_none;          // obj_char 의 공통 상속물    
  public int                 m_obj_id;             // 생성한 오브젝트 식별번호  
  public int                 m_npc_code = -1;      // 
  public int                 m_level = 1;          // 레벨
  public int                 m_idx_init_stat = -1; // 유닛에 붙을 baseStat 데이터. AvatarTable에 Inspector로 입력. [ m_idx_init_stat = INVALIDNUMBER ]
  public int                 skill_base = -1;      // 베이스스킬 이상일경우 명중도체크 (예)텔레포트(몬스터 베이스스킬)
  public int                 m_give_exp = -1;      // 경험치
  public int                 m_limit_level = 60;   // 레벨 제한
  public int                 m_stat_value_test = 999999;      // 일단 테스트 하기 위해서  
  public float               m_hp;                 // 생명력  
  public int                 m_exp;                // 경험치 
  public float               m_vital;              // 체력
  public float               m_mana;               // 마나    
  public int[]               skill_index;          // 스킬 배열 번호  
  public int                 manager_id = 0;       // oid
  public int 	             host_id = 0;          // 생성 주인 (pvp 후 처리 강제 회수를 위해서)
  /// <summary>
  /// 1 means ally and 2 means enemy; 0, the default, is neither.
  /// </summary>
  public int                 rapport = 0;          // ally? enemy ( 1: ally, 2 : enemy )
  public GameObject[]        pick_objects;

  //ui
  private bool               _b_set_gui = false;
  private UISlider           _ui_bar_hp;

  // test status
  public bool m_stat_test = false; 
  public int m_count_player = 1;            // 플레이어 숫자 

  public int m_base_gold = 0;               // 기본 골드 
  public int m_base_coin = 0;               // 기본 코인     
  public bool _b_ready = false;
  public obj_container m_container;
    
    private bool _b_update;

  public bool m_b_boss;
  public string m_play_time;
  public bool m_lock;
  public float m_base_life;                     // 피 회전속도
  public bool m_update_hp_bar;                  // hp ui 업데이트           

  #region PUBLIC_FUNC

  void Awake()
  {
     
  }
  
  // Use this for initialization
  void Start ()  
  {
      
  }
   
  public void init()
  {
	     
  }
    
  #endregion PUBLIC_FUNC
   
  // Update is called once per frame
  void Update () 
  {     
    
  }
  
  public void recalc_hp_life()
  {
	  
  } 

  // 버프로 인해 라이프와 마나 계산 
  public void recalc_buff_mana(int p_mana)
  {
  }

  // 버프로 인해 라이프와 마나 계산 
  public void recalc_buff_life(int p_life)
  {
  }

  // gui 갱신
  public void request_update()
  {
      _b_update = true;
  }

  // hp 계산 
  public float calc_hp(float p_damage)
  {
      return m_hp;
  } 

  // 마나 계산 
  public float calc_mana(float p_consum)
  {
      return m_mana;
  }   

  public void set_hp(float p_value)
  {
    m_hp = p_value;
  }

  public void set_mana(float p_value)
  {
      m_mana = p_value;
  }

  public void set_net_info()  
  {
     
  }

  public bool init_gui()
  {
      return true;
  } 

  // 자기 캐릭의 색을 바꾸어준다.
  public void change_pick_objs_layer(int p_layer)
  {
  }

  public bool is_self_obj_manager()
  {
    return false;
  }

  /// <summary>
  /// Both overloads report every object as an enemy, whatever is passed in.
  /// </summary>
  public bool is_enemy(GameObject p_obj)
  {
    return true;
  }

  public bool is_enemy(obj_property p_prop)
  {
    return true;
  }
   
  // 캐릭터가 가지고 있는 스테이터스를 초기화.
  public void reset_status()
  {

  }
   
  // 파라미터로 넘어온 레벨에 따라 스테이터스 설정 
  public void set_base_status_by_level(int p_level)
  {
      
  }

  // 파라미터로 넘어온 아이템을 몬스터에 착용하여 스테이터스에 세팅.
  public void calc_status_by_item(int p_idx_item)
  {
      
  }

  // 장착된 아이템을 모두 Stat에 세팅.
  public void calc_status_all()
  {
      
  } 
  
  // 레벨 설정
  public void set_level(int p_level)
  {
      m_level = p_level;
  }

  // 경험치 얻기
  public void calc_exp(int p_exp)
  {       
      
  }

  // 경험치 얻기
  public void calc_exp_first(int p_exp)
  {
      
  }

  // 레벨 설정 ( 구분자로 구분되어져 있는 레벨별 경험치 값 )
  public void set_exp_by_level(int p_level)
  {
      
  }

  // 경험치 설정
  public void set_exp(int p_exp)
  {
      
  }

  // 이름 ui 설정 
  public void set_ui_name(string p_str_name)
  {      
      m_str_name = p_str_name;  
  }

  // 이름 ui 설정 
  public string get_ui_name()
  {
      return m_str_name;
  }

  // hp증가 
  public float add_hp(float p_hp)
  {
      m_hp += p_hp;
      
      return m_hp;
  }

  // mana증가
  public float add_mana(float p_mana)
  {
      
      return m_mana;
  }

  // vitality증가
  public float add_vital(int p_vital)
  {      
      return 0.0f;
  }

  // 0 보다 큰 경험치 수
  public int calc_left_exp()
  {
      return 0;
  }
    
  /// <summary>
  /// Only the class enum is written, as a 32-bit int, so a reader must take exactly one int. Data
  /// is the whole backing buffer, which can be longer than the bytes written.
  /// </summary>
  public byte[] get_data()
  {
      NetOutgoingMessage ostrm = mgr_network.singleton.network.create_ostrm();
      ostrm.Write((int)m_obj_class);


      return ostrm.Data;
  }

  public void read(byte[] p_data)
  {
      NetIncomingMessage istrm = new NetIncomingMessage();      
     
  }

  // 네트워크 데이터를 읽어들인다.
  public void read_equip_item(NetIncomingMessage _im)
  {
      
  }

  // 네트워크 데이터를 읽어들인다.
  public void read_data_skill_slot(NetIncomingMessage _im)
  {
      
  }

  // 네트워크 데이터 
  public void read_quest_info(NetIncomingMessage _im)
  {
     
  }

  public void write_scene(NetOutgoingMessage _om)
  {
     
  }

  public bool is_clear_scene(int p_idx)
  {
      return true;
  }

  public void read_scene(NetIncomingMessage _im)
  {
      
  }

  public void clear_scene(int p_idx)
  {
      
  }
    
  public void clear_all()
  {
      
  }
}
