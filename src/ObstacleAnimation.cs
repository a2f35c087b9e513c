/*
 * Pulses the object's scale between its starting scale and half of it. A starting scale of 2
 * shrinks to 1 and grows back. Each frame's speed is a random integer from 5 to 9, because int
 * Random.Range excludes 10. MoveTowards steps by speed × deltaTime, and the target flips on
 * arrival.
 */
using UnityEngine;

public class ObstacleAnimation : MonoBehaviour
{
    public Vector3 _InitialScale;
    public Vector3 _EndScale;
    private Vector3 _CurrentScale;
    public float _ScaleSpeed;

    private Transform mTransform;
    // Use this for initialization
    void Start()
    {
        mTransform = transform;
        // These fields are overwritten here, so their inspector values have no effect.
        _ScaleSpeed = 1.0f;
        _CurrentScale = mTransform.localScale;
        _InitialScale = _CurrentScale;
        _EndScale = _InitialScale / 2.0f;
    }

    // Update is called once per frame
    void Update()
    {
        _ScaleSpeed = Random.Range(5, 10);
        _CurrentScale = Vector3.MoveTowards(_CurrentScale, _EndScale, _ScaleSpeed * Time.deltaTime);
        mTransform.localScale = _CurrentScale;

        // The extra check stops an object whose half scale equals its full scale (zero) from
        // flipping every frame.
        if (_CurrentScale == _EndScale && _CurrentScale != _InitialScale)
        {
            _EndScale = _InitialScale;
        }
        else if (_CurrentScale == _InitialScale)
        {
            _EndScale = _InitialScale / 2.0f;
        }

    }
}
