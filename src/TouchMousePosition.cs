using UnityEngine;

public class TouchMousePosition : MonoBehaviour
{
    // Use this for initialization
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        if (Input.GetMouseButton(0))
        {
         
            // z is reset to 0 to keep the object on the 2D plane. The object follows only while
            // the button is held.
            Vector3 pos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
            pos.z = 0;
            gameObject.transform.position = pos;
        }

    }
}
