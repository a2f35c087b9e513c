/*
 * Slides the object along local x at 1000 units per second: toward positive x when _bLeft is set,
 * negative otherwise. Hitting RightEnd puts it 300 units past the left end's x, and hitting
 * LeftEnd puts it 300 units before the right end's x.
 */
using UnityEngine;

public class CarMove : MonoBehaviour {

    public GameObject _goLeftEnd;
    public GameObject _goRightend;
    public bool _bLeft;

    Vector3 mvPos;

    void Start()
    {
        mvPos = this.transform.localPosition;
    }

	// Update is called once per frame
	void Update () {
        if (_bLeft)
            mvPos.x += Time.deltaTime * 1000.0f;
        else
            mvPos.x -= Time.deltaTime * 1000.0f;
       this.transform.localPosition = mvPos;
	}

    private void OnTriggerEnter(Collider col)
    {
        if(col.name == "RightEnd")
        {
            // Re-reading the position keeps the current y and z, so only x jumps.
            mvPos = this.transform.localPosition;
            mvPos.x = _goLeftEnd.transform.localPosition.x + 300.0f;
            this.transform.localPosition = mvPos;
        }

        if (col.name == "LeftEnd")
        {
            mvPos = this.transform.localPosition;
            mvPos.x = _goRightend.transform.localPosition.x - 300.0f;
            this.transform.localPosition = mvPos;
        }
    }
}
