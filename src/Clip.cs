/*
 * Animates a UIPanel's clip range toward a target size so a bar shrinks or grows over several
 * frames. With isBlood set, horizontal mode moves the width (z) in either direction by step per
 * frame and snaps once within step, while vertical mode only shrinks the height (w). Without
 * isBlood, vertical mode either sets w at once (isAuto off) or grows it by step, and horizontal
 * mode only grows z. BattleManager sets size and isBlood; step sets the speed.
 */
using UnityEngine;

public class Clip : MonoBehaviour
{
	public UIPanel panel;
	public int size;
	public int step;
	public float MAX_SIZE;
	public bool isBlood;
	public bool isVer;
	public GameObject anim;
	public bool isAuto = true;
	// Use this for initialization
	void Start ()
	{
		if (!isAuto) {
		}
	}
	
	// Update is called once per frame
	void Update ()
	{
		if (isBlood) {
			if (!isVer) {
				// Steps z down, or up, toward size while the gap is larger than step, then snaps it
				// to size.
				if (panel.clipRange.z - size > step) {
					float z = panel.clipRange.z - step;
					panel.clipRange = new Vector4 (panel.clipRange.x, panel.clipRange.y, z, panel.clipRange.w);
				} else if (panel.clipRange.z > size) {
					float z = size;
					panel.clipRange = new Vector4 (panel.clipRange.x, panel.clipRange.y, z, panel.clipRange.w);
				}
				if (size - panel.clipRange.z > step) {
					float z = panel.clipRange.z + step;
					panel.clipRange = new Vector4 (panel.clipRange.x, panel.clipRange.y, z, panel.clipRange.w);
				} else if (panel.clipRange.z < size) {
					float z = size;
					panel.clipRange = new Vector4 (panel.clipRange.x, panel.clipRange.y, z, panel.clipRange.w);
				}
			} else {
				// Shrinks by whole steps with no snap, so w can end up to one step below size.
				if (panel.clipRange.w > size) {
					float w = panel.clipRange.w - step;
					panel.clipRange = new Vector4 (panel.clipRange.x, panel.clipRange.y, panel.clipRange.z, w);
				}
			}
		} else {
			if (isVer) {
				if (!isAuto) {
					if (panel.clipRange.w != size) {
						float w = size;
						panel.clipRange = new Vector4 (panel.clipRange.x, panel.clipRange.y, panel.clipRange.z, w);
					}
				} else {
					// Grows by step until w reaches size, so it may pass size by less than one
					// step.
					if (panel.clipRange.w < size) {
						float w = panel.clipRange.w + step;
						Debug.Log (size);
						panel.clipRange = new Vector4 (panel.clipRange.x, panel.clipRange.y, panel.clipRange.z, w);
					}
				}
			} else {
				if (panel.clipRange.z < size) {
					float z = panel.clipRange.z + step;
					panel.clipRange = new Vector4 (panel.clipRange.x, panel.clipRange.y, z, panel.clipRange.w);
				}
			}
		}
	}
}
