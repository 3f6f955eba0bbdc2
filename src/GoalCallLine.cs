/*
 * Deactivates the assigned line GameObject whenever GoalCallLineActive is invoked.
 */
using UnityEngine;

public class GoalCallLine : MonoBehaviour
{
    public GameObject line;

    public void GoalCallLineActive()
    {
        line.SetActive(false);
    }
}
