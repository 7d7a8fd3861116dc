using UnityEngine;

/// <summary>
/// The hero object only shows or hides the tutorial finger, when one is assigned.
/// </summary>
public class HeroControl : MonoBehaviour
{
    public GameObject _obj_tut_finger;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public void enable_finger(bool p_val)
    {
        if (_obj_tut_finger != null)
        {
            _obj_tut_finger.SetActive(p_val);
        }
    }

    private void OnTriggerEnter2D(Collider2D other)
    {
    }
}
