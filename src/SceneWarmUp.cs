/*
 * Warm-up scene. Only its info values are read: the debug tuning screen shows them in its infoNum
 * fields, so info needs at least as many entries as that screen has fields.
 */
using UnityEngine;

public class SceneWarmUp : MonoBehaviour
{
    public static float[] info = new float[4];
}
