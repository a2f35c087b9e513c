/*
 * Spawns the ball manager and obstacle prefabs on start and destroys them on reload or when this
 * object is destroyed. Destroying this handler through GameManager therefore takes them along.
 * LoadBallManager unloads before instantiating.
 */
using UnityEngine;

public class GameplayHandler : MonoBehaviour
{
    public GameObject _goBallManager;
    public GameObject _goObstacles;

    private GameObject mgoBallManager;
    private GameObject mgoObstacles;
    // Use this for initialization
    void Start()
    {
        LoadBallManager();
    }


    public void LoadBallManager()
    {
        UnloadBallManager();

        PlayerPrefs.SetInt("PitchBtn", 1);
        mgoBallManager = Instantiate(_goBallManager);
        mgoObstacles = Instantiate(_goObstacles);
    }

    public void UnloadBallManager()
    {
        if (mgoBallManager != null)
        {
            Destroy(mgoBallManager);
            mgoBallManager = null;
        }

        if(mgoObstacles != null)
        {
            Destroy(mgoObstacles);
            mgoObstacles = null;
        }
    }

    void OnDestroy()
    {
        UnloadBallManager();
    }
}
