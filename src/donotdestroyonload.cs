/*
 * Keeps the first object carrying this component alive across scene loads and destroys every later
 * copy, so only one persists.
 */
using UnityEngine;

public class donotdestroyonload : MonoBehaviour
{
    public static donotdestroyonload d;
    void Awake()
    {
        if(d==null)
        {
            d = gameObject.GetComponent<donotdestroyonload>();
            DontDestroyOnLoad(gameObject);
        }
        else
        {
            if(this!=d)
            {
                print("Occur");
                Destroy(gameObject);
            }
        }
    }
      
 
}
