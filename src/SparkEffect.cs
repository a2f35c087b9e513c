using UnityEngine;
using UnityEngine.UI;

/**
* @Desc: SparkEffect effect on textPUp
*/

public class SparkEffect : MonoBehaviour
{
    public float _AlphaValue; //image alpha value
    public float _Speed; //moving speed
    private bool mbreduce; //to reduce alpha value

    private Color _Color; //Color of image
    private Vector3 mvInitial; //Initial position

    void OnEnable()
    {
        // The start position is stored so OnDisable can move the effect back to it.
        mvInitial = transform.localPosition; //store pos
        _Color = GetComponent<Image>().color; //change color using image comp
        _AlphaValue = _Color.a; //store alpha value
    }

    /// <summary>
    /// Update position and alpha value
    /// </summary>
    void Update()
    {
        // The move is frame rate independent. At a _Speed of 50 the effect moves 50 units per
        // second along its local x axis.
        transform.Translate(Time.deltaTime * _Speed, 0, 0); //move in x using time and speed value
        
        //if fully visible decrease alpha value else increase it.
        if(_AlphaValue >= 1f)
            mbreduce = true;
        if (_AlphaValue <= 1 && !mbreduce)
            _AlphaValue += Time.deltaTime; //change alpha
        else
            _AlphaValue -= Time.deltaTime;
            
        // Color is a struct, so the change must be assigned back to the Image.
        _Color.a = _AlphaValue; //store it
        GetComponent<Image>().color = _Color; //change color comp
    }

    /// <summary>
    /// Reset Value
    /// </summary>
    void OnDisable()
    {
        //reset value
        transform.localPosition = mvInitial;
        _AlphaValue = 0f;
        _Color.a = 0f;
        GetComponent<Image>().color = _Color;
        // Clearing the latch lets the next enable fade in again.
        mbreduce = false;
    }
}
