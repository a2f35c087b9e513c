using UnityEngine;

public class ObstacleManager : MonoBehaviour
{
    /// <summary>
    /// Obstacle list set up in the inspector. Nothing reads it in this file.
    /// </summary>
    public GameObject[] Obstacles;
    // Use this for initialization
    void Start()
    {

    }
}
