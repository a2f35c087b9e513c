/*
 * Runs one pitched ball. It launches with one of three random pitch profiles and takes a score
 * multiplier from obstacle triggers. On its first collision it either scores or counts a miss
 * through the parent's ScoreHandler, and it leaves the parent BallManager's list. After short
 * delays it resets the camera and offers the next pitch. The ball must sit under an object that
 * carries both BallManager and ScoreHandler, as BallManager.CreateBall arranges. Whether a
 * collision scores or misses depends on _mbTouched, which BallManager sets when a swipe hits the
 * ball.
 */
using UnityEngine;
using System.Collections;

public class Ball : MonoBehaviour
{
    public GameObject _goBlastPowerUp;
    public GameObject[] _goPopUp;

    public Texture[] _texBall;

    /// <summary>
    /// Lets only the first collision score and schedule the reset; later bounces skip that block.
    /// </summary>
    bool mbCollided = false;

    /// <summary>
    /// Public so BallManager can mark a bat hit. If it is still false at the first collision, that
    /// collision counts as a miss.
    /// </summary>
    public bool _mbTouched = false;

    /// <summary>
    /// Velocity captured on pause and put back on resume, once the body leaves kinematic mode.
    /// </summary>
    Vector3 mvPrevVelocity;

    /// <summary>
    /// Multiplier from the last obstacle trigger; it returns to 1 after it is applied to a score.
    /// </summary>
    private int miMultiplierValue = 1;
    // Use this for initialization
    void Start()
    {
        mbCollided = false;
        _mbTouched = false;

        MoveBall();
    }

    void MoveBall()
    {
        // The int overload of Random.Range excludes its max, so i_random is 0, 1 or 2. Each value
        // picks a texture set and a pitch speed. Cases 1 and 2 index textures up to 5, so _texBall
        // needs at least six entries.
        int i_random = Random.Range(0, 3);
        this.GetComponent<Rigidbody>().angularVelocity = new Vector3(Random.Range(2.0F, 5.0F), Random.Range(2.0F, 5.0F), Random.Range(2.0F, 5.0F));

        if (i_random == 0)
        {
            this.GetComponent<Renderer>().material.mainTexture = _texBall[0];

            // Negative z sends the ball toward the camera's home point at z -10. Case 1 is the
            // fastest pitch, at -100.
            this.GetComponent<Rigidbody>().velocity = new Vector3(Random.Range(-0.5F, 0.5F), Random.Range(28.0F, 31.0F), -65.0F);
        }
        else if (i_random == 1)
        {
            this.GetComponent<Renderer>().material.mainTexture = _texBall[Random.Range(1, 3)];

            this.GetComponent<Rigidbody>().velocity = new Vector3(Random.Range(-0.5F, 0.5F), Random.Range(20.0F, 22.0F), -100.0F);
        }
        else if (i_random == 2)
        {
            this.GetComponent<Renderer>().material.mainTexture = _texBall[Random.Range(3, 6)];

            this.GetComponent<Rigidbody>().velocity = new Vector3(Random.Range(-0.5F, 0.5F), Random.Range(34.0F, 36.0F), -55.0F);
        }
    }

    void DestroyBall()
    {
        // The ball leaves the manager's list at once, so swipes and camera following ignore it.
        // The object itself stays for 2 more seconds.
        this.gameObject.transform.parent.GetComponent<BallManager>().DestroyBall(this.gameObject);
        Destroy(this.gameObject, 2.0F);
    }

    void Update()
    {
        if (CRegister._GameManager._CurrentState == eGameState.None)
            return;

        // Once the main camera drops below y 0, any children of the ball are released.
        // BallManager.AttachCam can make the camera a child of a ball.
        if (Camera.main.transform.position.y < 0 && this.transform.childCount > 0)
            this.transform.DetachChildren();
    }

    void OnCollisionEnter(Collision col)
    {
        if (!mbCollided)
        {
            // The coroutine must start before the delayed destroy. Its 0.8 s + 0.5 s waits end
            // before the object goes at 2 s.
            StartCoroutine(SetCamBack());
            DestroyBall();

            if (this.transform.childCount > 0)
            {
                this.transform.DetachChildren();
                this.transform.parent.GetComponent<BallManager>().SetCamBack();
            }

            if (!_mbTouched)
            {
                CSoundManager.Instance.SFXPlayer.Play(Common.SFX_Strike, 1.0f);
                Instantiate(_goPopUp[0]);
                this.transform.parent.GetComponent<ScoreHandler>().BallMissed();
            }
            else
            {
                // Distance from the camera's home point. A ball stopping at (0, 0, 600) gives 610:
                // that shows "+610" and scores 610 × multiplier. Past 620 it also counts as a home
                // run.
                float fDist = Vector3.Distance(new Vector3(0.0F, 0.0F, -10.0F), this.transform.position);
                if (fDist > 620)
                {
                    CSoundManager.Instance.SFXPlayer.Play(Common.SFX_HomeRun, 1.0f);
                    Debug.Log("Home Run");

                    Instantiate(_goPopUp[1]);
                }

                // A building hit plays the glass sound instead of the distance popup, but it still
                // scores below.
                if (col.gameObject.tag == "Building")
                {
                    CSoundManager.Instance.SFXPlayer.Play(Common.SFX_GlassBreak, 1.0f);
                }
                else if (fDist < 620)
                {
                    _goPopUp[3].GetComponent<TextMesh>().text = "+" + (int)(fDist);
                    Instantiate(_goPopUp[3]);
                }

                // The cast happens before the multiply. For example, 450.7 with a 3X multiplier
                // scores 450 × 3 = 1350.
                this.transform.parent.GetComponent<ScoreHandler>().AddScore((int)fDist * miMultiplierValue);
                miMultiplierValue = 1;

            }
        }

        // Both flags are set on every collision. Later collisions do nothing, and swipes can no
        // longer hit this ball.
        mbCollided = true;
       
      
        _mbTouched = true;

    }

    private void OnTriggerEnter(Collider col)
    {
        // The trigger's name selects the multiplier, and any unlisted name gives 1. The trigger's
        // parent object is destroyed, which removes the whole obstacle.
        if(col.tag == "Obstacle")
        {
            Debug.Log("Grand Slam");
            switch(col.name)
            {
                case "2X":
                    miMultiplierValue = 2;
                    Debug.Log("2X");

                    break;
                case "3X":
                    Debug.Log("3X");
                    miMultiplierValue = 3;

                    break;
                case "4X":
                    Debug.Log("4X");
                    miMultiplierValue = 4;

                    break;
                case "5X":
                    Debug.Log("5X");
                    miMultiplierValue = 5;

                    break;
                default:
                    miMultiplierValue = 1;
                    break;
               
            }
            CSoundManager.Instance.SFXPlayer.Play(Common.SFX_GlassBreak, 1.0f);
            Instantiate(_goPopUp[2]);
            Instantiate(_goBlastPowerUp, col.transform.position, _goBlastPowerUp.transform.rotation);
            Destroy(col.gameObject.transform.parent.gameObject);
            
            if (this.transform.childCount > 0)
            {
                this.transform.DetachChildren();
                // Velocity is halved only when something was attached to the ball.
                this.transform.GetComponent<Rigidbody>().velocity = this.GetComponent<Rigidbody>().velocity / 2.0F;
            }

            // Clearing the hit flag stops BallManager's camera following.
            this.transform.parent.gameObject.GetComponent<BallManager>().SetBallHit(false);
        }
    }

    IEnumerator SetCamBack()
    {
        // WaitForSeconds uses scaled time, so a pause with timeScale 0 also suspends this reset.
        yield return new WaitForSeconds(0.8f);
        this.transform.parent.GetComponent<BallManager>().SetCamBack();
        yield return new WaitForSeconds(0.5f);
        this.transform.parent.GetComponent<BallManager>().SetPitch();
    }

    #region Event Handler

    public void OnPauseBtnClick()
    {
        mvPrevVelocity = this.GetComponent<Rigidbody>().velocity;
        // While kinematic, the body ignores physics, which freezes the ball in place.
        this.GetComponent<Rigidbody>().isKinematic = true;
    }

    public void OnResumeBtnClick()
    {
        this.GetComponent<Rigidbody>().isKinematic = false;
        this.GetComponent<Rigidbody>().velocity = mvPrevVelocity;
    }

    #endregion

    private void OnDestroy()
    {
        // Children are released before the ball goes so they are not destroyed with it, and the
        // camera returns home.
        if (this.transform.childCount > 0)
        {
            this.transform.DetachChildren();
            this.transform.parent.GetComponent<BallManager>().SetCamBack();
        }
    }
}
