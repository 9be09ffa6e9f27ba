/*
 * Static face-shape check that ignores the vertices and always returns Oval.
 */
using UnityEngine;





public class CheckFaceShape : MonoBehaviour
{
  

    public static FaceShape check_face_shape(Vector3[] vertices)
    {
        return FaceShape.Oval;
    }

}
