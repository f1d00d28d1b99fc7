/*
 * Moves the player sideways with A and D, mirrors it by flipping the sign of its x scale, and
 * keeps it between the x positions of two marker objects. Start caches the bounds, height, depth
 * and both facing scales once, so later changes to the markers or scale are not seen.
 */
using UnityEngine;

public class move : MonoBehaviour
{
    public float movespeed;
    public GameObject z1;
    public GameObject z2;
    public float a;
    public float d;
    public float s;
    public float z;
    public float sx;
    public float sy;
    public float sz;
    Vector3 faceleft;
    Vector3 faceright;
    // Start is called before the first frame update
    void Start()
    {
        a = z1.transform.position.x;
        d = z2.transform.position.x;
        s = transform.position.y;
        z = transform.position.z;
        sx = transform.localScale.x;
        // With sx = 1 this is (-1, y, z) and faceright is (1, y, z), so turning assigns a fixed
        // scale and never compounds.
        faceleft = new Vector3(-sx, transform.localScale.y, transform.localScale.z);
        faceright = new Vector3(sx, transform.localScale.y, transform.localScale.z);
    }

    // Update is called once per frame
    void Update()
    {
        if(Input.GetKey(KeyCode.A))
        {
            transform.localScale = faceleft;
            // LeftShift halves the step; with movespeed 4 the player covers 2 units per second.
            if(Input.GetKey(KeyCode.LeftShift))
            {
                gameObject.transform.position -= new Vector3(0.5f * movespeed * Time.deltaTime, 0f);
            }
            else
            {
                gameObject.transform.position -= new Vector3(movespeed * Time.deltaTime, 0f);
            }
        }
        // Holding A and D together moves left then right by the same amount, so the player stays
        // put and ends facing right.
        if (Input.GetKey(KeyCode.D))
        {
            transform.localScale = faceright;
            if (Input.GetKey(KeyCode.LeftShift))
            {
                gameObject.transform.position += new Vector3(0.5f * movespeed * Time.deltaTime, 0f);
            }
            else
            {
                gameObject.transform.position += new Vector3(movespeed * Time.deltaTime, 0f);
            }
        }
        if(transform.position.x < a)
        {
            // Clamping also resets y and z to the values cached in Start, not just x.
            transform.position = new Vector3(a, s, z);
        }
        if (transform.position.x > d)
        {
            transform.position = new Vector3(d, s, z);
        }
    }
}
