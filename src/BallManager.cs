/*
 * Spawns balls, turns mouse or touch swipes into bat hits, makes the main camera follow a hit
 * ball, and resets the camera between pitches. While the button is held and no ball is hit, each
 * frame compares the pointer's HUD-camera world position with the press point.
 * CheckCollisionWithBall turns that swipe's angle and length into a launch velocity for a ball
 * near the plate and close to the pointer. Once mbBallHit is set, Update follows the ball with the
 * camera, and releasing the button adds a sideways flick. Update does nothing while the game state
 * is None.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class BallManager : MonoBehaviour
{
    /// <summary>
    /// True from a press until the release or a successful hit.
    /// </summary>
    bool mbTouch = false;

    /// <summary>
    /// Re-anchors the swipe start once per ball, when the ball first comes within z 30. CreateBall
    /// clears it.
    /// </summary>
    bool mbTouchBeganInitializer = false;
    private List<GameObject> BallList = new List<GameObject>();
    public GameObject _goBall;

    /// <summary>
    /// Swipe start as a world point on the HUD camera, at depth 1.
    /// </summary>
    Vector3 mvPrevTouchPos;

    float mfStartTouchTime;
    float mfTime;

    GameObject mgoTouchTrail;
    GameObject mgoHUDCamera;

    /// <summary>
    /// Set by a successful swipe and cleared by SetCamBack or Ball's obstacle trigger. It switches
    /// Update into camera following.
    /// </summary>
    bool mbBallHit;

    bool mbStartMoveCam;
    /// <summary>
    /// Ball position where following began, drifted each frame. The camera sits at its initial
    /// position plus the ball's offset from this point.
    /// </summary>
    Vector3 mvStartMoveBallPos;
    Vector3 mvCamCurrentPos;
    Vector3 mvCamInitialPos;

    void Awake()
    {
        // Registered in Awake so other components can reach it from their Start.
        CRegister._BallManager = this;
    }

    void Start()
    {
        mgoHUDCamera = GameObject.Find("HUDCamera");
        mbStartMoveCam = false;
        mbBallHit = false;
       
        mgoTouchTrail = GameObject.Find("Touchtrail");

        SetCamBack();
    }

    public bool GetBallHit()
    {
        return mbBallHit;
    }

    void Update()
    {
        if (CRegister._GameManager._CurrentState == eGameState.None)
            return;
            

        mfTime += Time.deltaTime;

        if (Input.GetKeyDown(KeyCode.Space))
            CreateBall();
            
        if(Input.GetMouseButtonDown(0))
        {
            mfStartTouchTime = Time.time;
            mbTouch = true;
            mvPrevTouchPos = mgoHUDCamera.GetComponent<Camera>().ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, 1.0f));

        }
        else if(mbTouch && !mbBallHit)
        {
            // The Touchtrail object tracks the pointer while the swipe is live.
            Vector3 vTouchPos = mgoHUDCamera.GetComponent<Camera>().ScreenToWorldPoint(new Vector3(Input.mousePosition.x,Input.mousePosition.y,1.0f));
            mgoTouchTrail.transform.position = vTouchPos;

            float fDist = Vector3.Distance(mvPrevTouchPos, vTouchPos);
            float fX = vTouchPos.x - mvPrevTouchPos.x;
            float fY = vTouchPos.y - mvPrevTouchPos.y;

            // A drag from (0, 0) to (1, 1) gives an angle of 45 and a distance of about 1.414.
            float fAngle = Mathf.Atan2(fY, fX) * 180.0f / Mathf.PI;
            CheckCollisionWithBall(fAngle, fDist);
            
            
        }


        if (mbBallHit)
        {
            for (int i = 0; i < BallList.Count; i++)
            {
                GameObject goBall = BallList[i];

                Vector3 vVel = goBall.GetComponent<Rigidbody>().velocity;

                // Only balls moving away (z velocity over 10) and above y 2 move the camera.
                if (vVel.z > 10)
                {
                    if (goBall.transform.position.y > 2)
                    {
                        if (!mbStartMoveCam)
                        {
                            mbStartMoveCam = true;
                            mvStartMoveBallPos = goBall.transform.position;
                        }

                        // Each frame the reference point's y sinks toward 2 and its z grows toward
                        // 50. The camera therefore slowly rises and falls behind the ball.
                        if (mvStartMoveBallPos.y > 2)
                            mvStartMoveBallPos.y -= Time.deltaTime;

                        if (mvStartMoveBallPos.z < 50)
                            mvStartMoveBallPos.z = (mvStartMoveBallPos.z + Time.deltaTime * 2.0f);


                        // Camera home (0, 0, -10), reference (0, 3, 20) and ball (5, 10, 100) give
                        // a camera at (5, 7, 70).
                        mvCamCurrentPos.x = (mvCamInitialPos.x + goBall.transform.position.x - mvStartMoveBallPos.x);
                        mvCamCurrentPos.y = (mvCamInitialPos.y + goBall.transform.position.y - mvStartMoveBallPos.y);
                        mvCamCurrentPos.z = (mvCamInitialPos.z + goBall.transform.position.z - mvStartMoveBallPos.z);

                        Camera.main.transform.position = mvCamCurrentPos;
                    }
                }
            }

        }

        if(Input.GetMouseButtonUp(0))
        {
            
            if(mbBallHit)
            {

                for (int i = 0; i < BallList.Count; i++)
                {
                    GameObject goBall = BallList[i];
                    Vector3 vTouchPos = mgoHUDCamera.GetComponent<Camera>().ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, 1.0f));
                    float fDist = Vector3.Distance(mvPrevTouchPos, vTouchPos);
                    float fX = vTouchPos.x - mvPrevTouchPos.x;
                    float fY = vTouchPos.y - mvPrevTouchPos.y;
                    float fAngle = Mathf.Atan2(fY, fX) * 180.0f / Mathf.PI;

                    float fTouchTime = Time.time - mfStartTouchTime;
                    float fSpeed = fDist / fTouchTime;
                    Vector3 vForce = new Vector3(Mathf.Cos(fAngle * Mathf.Deg2Rad) * fSpeed * 0.1F, Mathf.Sin(fAngle * Mathf.Deg2Rad) * fSpeed * 0.1F, 0);
                    vForce *= -1.0f;

                    // On release, a hit ball gets the normalized swipe direction with no z and a
                    // tenth of the y, times 10. A swipe straight right adds 10 to x velocity.
                    Vector3 vFlickForce = Vector3.Normalize(vTouchPos - mvPrevTouchPos);
                    vFlickForce.z = 0;
                    vFlickForce.y = vFlickForce.y * 0.1f;
                    vFlickForce *= 10;

                    goBall.GetComponent<Rigidbody>().velocity += vFlickForce;

                }
            }

            // Releasing the button ends the swipe whether or not a ball was hit.
            mbTouch = false;

        }

    }

    void CheckCollisionWithBall(float fAngle,float fDist)
    {
        for (int i = 0; i < BallList.Count; i++)
        {
            Vector3 vPos = BallList[i].transform.position;
            // The first ball inside z 30 resets the swipe start, so speed measures only movement
            // made as the ball approaches.
            if(vPos.z < 30 && !mbTouchBeganInitializer)
            {
                mbTouchBeganInitializer = true;
                mfStartTouchTime = Time.time;
                mvPrevTouchPos = mgoHUDCamera.GetComponent<Camera>().ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, 1.0f));
            }
           
                
            // A hit needs z between -9 and 20 and an untouched ball. The angle must be nonzero,
            // which rules out no movement and an exactly rightward swipe.
            if (BallList[i].transform.position.z < 20 && BallList[i].transform.position.z > -9 && !BallList[i].GetComponent<Ball>()._mbTouched && fAngle != 0)
            {
                Vector3 vBallScreenPos = Camera.main.WorldToScreenPoint(BallList[i].transform.position);
                Vector3 vTouchPos = new Vector3(Input.mousePosition.x, Input.mousePosition.y, 1.0f);
                // Both points are in screen pixels. The Vector2 conversion drops z.
                if (Vector2.Distance(vTouchPos, vBallScreenPos) < 200)
                {
                    float fTouchTime = Time.time - mfStartTouchTime;

                    // A zero elapsed time would divide by zero, so it becomes one second.
                    if (fTouchTime == 0) fTouchTime = 1;

                    float fSpeed = fDist / fTouchTime;
                    // Speed is doubled, then clamped to 6..25 and scaled by 5. Distance 0.5 over
                    // 0.1 s gives 5, doubled to 10, so a 90° swipe yields a velocity of (0, 50,
                    // 50).
                    fSpeed *= 2.0f;
                    if (fSpeed > 25)
                        fSpeed = 25;
                    if(fSpeed < 6)
                    {
                        fSpeed = 6;
                    }

                    Vector3 vForceTransform = new Vector3(Mathf.Cos(fAngle * Mathf.Deg2Rad) * fSpeed*5.0f, Mathf.Sin(fAngle * Mathf.Deg2Rad) * fSpeed * 5.0f, fSpeed*5.0F);

					BallList[i].GetComponent<Rigidbody>().velocity = vForceTransform;

                    BallList[i].GetComponent<Ball>()._mbTouched = true;

                    mbBallHit = true;

                    // Clearing the touch stops further checks until the next press.
                    mbTouch = false;
                    CSoundManager.Instance.SFXPlayer.Play(Common.SFX_Bathit, 1.0f);
                }
            }
        }
    }

    /// <summary>
    /// After a brief wait it stops the ball's spin and rotation, then parents the main camera to
    /// it.
    /// </summary>
    IEnumerator AttachCam(Transform trs)
    {
        yield return new WaitForSeconds(0.001f);
        trs.GetComponent<Rigidbody>().angularVelocity = Vector3.zero;
        trs.eulerAngles = Vector3.zero;

        Camera.main.transform.parent = trs;
    }

    public void SetBallHit(bool bHitVal)
    {
        mbBallHit = bHitVal;
    }

    public void SetCamBack()
    {
        // With no main camera, nothing is reset, including the hit flags.
        if (Camera.main != null)
        {
            mbBallHit = false;
            mbStartMoveCam = false;

            // The same home point (0, 0, -10) is Ball's origin for scoring distance.
            Camera.main.transform.position = new Vector3(0.0f, 0.0f, -10.0f);
            Camera.main.transform.eulerAngles = Vector3.zero;

            mvCamInitialPos = Camera.main.transform.position;

            mvCamCurrentPos = mvCamInitialPos;
        }
    }

    public void SetPitch()
    {
        PlayerPrefs.SetInt("PitchBtn", 1);
       
        CRegister._EventManager.PitchReady();
    }

    public void CreateBall()
    {
        mbTouchBeganInitializer = false;
        // Parenting under this object lets Ball reach BallManager and ScoreHandler through
        // transform.parent.
        GameObject goBall = Instantiate(_goBall);
        goBall.transform.parent = this.transform;
        BallList.Add(goBall);
    }

    public void DestroyBall(GameObject goBall)
    {
        // Removes by reference and does nothing if the ball is absent.
        BallList.Remove(goBall);
    }

    #region Button Event Handlers
    public void OnPauseBtnClick()
    {
        for (int i = 0; i < BallList.Count; i++)
            BallList[i].GetComponent<Ball>().OnPauseBtnClick();
    }

    public void OnResumeBtnClick()
    {
        for (int i = 0; i < BallList.Count; i++)
            BallList[i].GetComponent<Ball>().OnResumeBtnClick();
    }

    public void OnReplayBtnClick()
    {
        // Reloading gameplay through GameManager destroys this manager along with the old gameplay
        // instance.
        GameObject.Find("GameManager").GetComponent<GameManager>().LoadGameplay();
    }

    public void OnHomeBtnClick()
    {
        GameObject.Find("GameManager").GetComponent<GameManager>().UnloadGameplayHandler();
    }
    #endregion

    public void OnGameOver()
    {
        CRegister._EventManager.GameOver();
    }


}
