/*
 * Scales and shifts the object once at start by the ratio of the screen's aspect ratio to 4:3. On
 * a 16:9 screen the factor is 1.778 / 1.333 ≈ 1.33, so with the size flag on, x and y scale grow
 * by a third. With the position flag on, only world x is multiplied.
 */
using UnityEngine;

public class AdjustSizeandPosition : MonoBehaviour {

	public bool _bAdjustSizeAccordingToScreen;
	public bool _bAdjustPositionAccordingToScreen;
	
	
	Vector3 mvScale;
	Vector3 mvPosition;
	
	float mvDefaultRatio;
	float mvCurrentScreenRatio;
	Vector3 mvObjPos;
	Vector3 mvObjScale;
	float mfResolutionFactor;
	
	void Start () {
		mvDefaultRatio = (float)4/3;//800/600;
		mvCurrentScreenRatio = (float)Screen.width/Screen.height;
		mfResolutionFactor = mvCurrentScreenRatio/mvDefaultRatio;
		
		mvObjPos = this.gameObject.transform.position;
		mvObjScale = this.gameObject.transform.localScale;
		if(_bAdjustSizeAccordingToScreen){
			mvObjScale.x = mvObjScale.x*mfResolutionFactor;
			mvObjScale.y = mvObjScale.y*mfResolutionFactor;
			this.gameObject.transform.localScale = mvObjScale;
		}
		if(_bAdjustPositionAccordingToScreen){
			mvObjPos.x = mvObjPos.x*mfResolutionFactor;
			this.gameObject.transform.position = mvObjPos;
		}
	}
}
