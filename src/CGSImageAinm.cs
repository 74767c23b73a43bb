/*
 * A MonoBehaviour whose Start is empty, adding no behaviour.
 */
using UnityEngine;

public class CGSImageAinm : MonoBehaviour {

    void Start()
    {
    
    }
}
