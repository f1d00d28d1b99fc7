/*
 * Falling pickup that spins about its z axis; on touching a Player-tagged collider it applies its
 * effect through system's static methods and destroys itself, while touching Finish only destroys
 * it.
 */
using UnityEngine;

public class drop : MonoBehaviour
{
    public int form; //0为食物，1金币，2危害，3加血
    public float rsp;
    float t;
    public int gain;
    float jishi;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        // t gains rsp degrees per second, so rsp sets the spin speed and its sign the direction.
        t += rsp * Time.deltaTime;
        transform.eulerAngles = new Vector3(0, 0, t);
        jishi += Time.deltaTime;

    }

    private void OnTriggerEnter(Collider other)
    {
        if (other.tag == "Player")
        {
            if (form == 1)
            {
                system.gain(gain);
            }
            if (form == 2)
            {
                system.lose();
            }
            if (form == 3)
            {
                system.getlife(gain);
            }
            Destroy(this.gameObject);
        }
        if (other.tag == "Finish")
        {
            Destroy(this.gameObject);
        }
    }
}
