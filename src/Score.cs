using UnityEngine;

/// <summary>
/// Empty; has no behaviour yet.
/// </summary>
public class score : MonoBehaviour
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
