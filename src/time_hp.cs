using UnityEngine;

public class time_hp : MonoBehaviour
{
    public GameObject control_code;

    private train_control TC;

    // Start is called before the first frame update
    void Start()
    {
        TC = control_code.GetComponent<train_control>();
    }

    // Update is called once per frame
    void Update()
    {
        // Bar width is the remaining fraction of time; a zero total gives width 0 instead of
        // dividing by zero.
        this.transform.localScale = new Vector3(TC.test_time != 0 ? TC.test_time_now/ TC.test_time : 0, 1, 1);
    }
}
