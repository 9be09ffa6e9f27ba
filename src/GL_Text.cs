/*
 * An empty MonoBehaviour whose Start and Update do nothing.
 */
using UnityEngine;

public class GL_Text : MonoBehaviour
{

    void Start()
    {

    }


    void Update()
    {

    }
}
