/*
 * While the button or a touch is held and the pointer ray hits any 3D collider, stamps a Mask
 * prefab under ParentObject each frame, keeps the Cream audio playing and counts Mask-tagged hits
 * toward notifying reciverObject.
 */
using UnityEngine;

public class TouchMasking : MonoBehaviour
{
    
    public GameObject ParentObject;
    public GameObject reciverObject;
    public string MethodName;
    int maskNum;
    public int TotalMaskNumber;
    public GameObject Mask;


    // Use this for initialization
    void Start()
    {

    }

    public void RestMask()
    {
        maskNum = 0;
    }

    // Update is called once per frame
    void Update()
    {
       

        if (Input.GetMouseButton(0))
        {
            Vector3 pos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
            pos.z = 0;

            Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);



            RaycastHit hit;
            if (Physics.Raycast(ray.origin, ray.direction, out hit))
            {
                Instantiate(Mask, pos, Quaternion.identity, ParentObject.transform);
                if (!GameObject.Find("Cream").GetComponent<AudioSource>().isPlaying)
                {
                    GameObject.Find("Cream").GetComponent<AudioSource>().Play();
                }

             

                if (hit.transform.tag == "Mask")
                {
                    // Disabling the collider keeps each Mask object from being counted twice.
                    hit.transform.gameObject.GetComponent<BoxCollider>().enabled = false;
                    maskNum++;
                    // With TotalMaskNumber 5, the sixth Mask hit sends the message, and every
                    // further hit sends it again until RestMask resets the count.
                    if (maskNum > TotalMaskNumber)
                    {
                        reciverObject.SendMessage(MethodName);
                    }
                }
            }
        }
    }
}
