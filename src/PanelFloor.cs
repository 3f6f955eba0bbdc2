/*
 * Plain floor of kind NORMAL. It is never replaced or given an effect. Riding it only records the
 * recovery position, and objects tagged BeamDokuro or BeamFloor are skipped.
 */
using UnityEngine;

public class PanelFloor : Panel
{

    // Use this for initialization
    void Start()
    {
        kind = KIND.NORMAL;
    }

    override public void OnRidden(GameObject player)
    {
        if (player.tag != "BeamDokuro" && player.tag != "BeamFloor")
        {
            GetPanelPosition(player);
        }
    }
}
