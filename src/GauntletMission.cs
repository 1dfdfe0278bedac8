/*
 * Starts and stops every GauntletSpawnVolume under this object when the start and end messages
 * arrive for the Mission on the same GameObject. It starts the volumes one per frame. Volumes
 * whose root has this component wait for it instead of spawning on their own.
 */
using System;
using System.Collections;
using UnityEngine;

[Serializable]
[AddComponentMenu("Level Tools/Missions/Gauntlet/Gauntlet Mission")]
public class GauntletMission : MonoBehaviour
{
    private Mission missionC;

    private UnityEngine.Component[] volumes;

    public void Start()
    {
        missionC = (Mission)GetComponent(typeof(Mission));
        volumes = GetComponentsInChildren(typeof(GauntletSpawnVolume));
    }

    public IEnumerator _MissionStart(MessageMissionStart msg)
    {
        if (msg.mission == missionC)
        {
            for (int i = 0; i < volumes.Length; ++i)
            {
                ((GauntletSpawnVolume)volumes[i]).BeginSpawn();
                yield return null;
            }
        }
    }

    public void _MissionEnd(MessageMissionEnd msg)
    {
        if (msg.mission == missionC)
        {
            for (int index = 0; index < volumes.Length; ++index)
                ((GauntletSpawnVolume)volumes[index]).EndSpawn();
        }
    }

}
