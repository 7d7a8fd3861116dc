/*
 * Lights stamina pip sprites for a stamina value and shows any amount above the pip count as a "+
 * n" label.
 */
using UnityEngine;

public class ui_stamina_group : MonoBehaviour 
{
    public UISprite[]       m_ui_stamina;

    public UILabel m_lbl_stamina;
	public UILabel m_lbl_add_time;

	// Use this for initialization
	void Start () 
    {
		
	}
	
	// Update is called once per frame
	void Update () 
    {
		
	}

    public void set_stamina()
    {
        int sta = 0;

		int max_sta = m_ui_stamina.Length;
        // Example: 7 against 5 pips gives sub 2, shown as " + 2" with all five pips lit. Below the
        // pip count only sta pips are lit, and the others are not turned off.
        int sub = sta - max_sta;
        int cnt = sta;
        if ( null != m_lbl_stamina)
        {
            if ( sub <= 0 )
            {
                m_lbl_stamina.enabled = false;
            }
            else
            {
                m_lbl_stamina.enabled = true;
                m_lbl_stamina.text = " + " + sub;
                cnt = max_sta;
            }
        }

        if ( sub >= 0 )
        {
            cnt = max_sta;
        }

        for (int i = 0; i < cnt; ++i)
        {
            m_ui_stamina[i].enabled = true;
        }
    }
}
