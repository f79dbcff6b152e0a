using UnityEngine;

/// <summary>
/// No behaviour is attached yet.
/// </summary>
public class Player1 : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }
    
    // Update is called once per frame
    void Update()
    {
        
    }
}
