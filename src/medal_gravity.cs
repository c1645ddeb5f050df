using UnityEngine;

public class medal_gravity : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        if (GameObject.Find("title_control").GetComponent<title_control>().wall_u.activeInHierarchy)
        {
            // Medals respond to device tilt only while wall_u is active; otherwise normal downward
            // gravity applies. This sets the global Physics2D gravity, so it affects every 2D body
            // in the scene.
            Physics2D.gravity = new Vector3(Input.acceleration.x * 20, Input.acceleration.y * 20, 0); //加速度センサ
        }
        else
        {
            Physics2D.gravity = new Vector3(0, -10, 0); //重力設定
        }
        // Child 0 follows just below and behind the medal each frame.
        transform.GetChild(0).gameObject.transform.position = new Vector3(transform.position.x, transform.position.y - 0.01f, transform.position.z + 1);
    }
}
