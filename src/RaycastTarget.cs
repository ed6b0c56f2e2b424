/*
 * Draws an empty mesh and ignores dirty calls, yet still receives UI raycasts like any Graphic.
 */
using UnityEngine;
using UnityEngine.UI;

public class RaycastTarget : Graphic {

	public override void SetMaterialDirty () { return; }
	public override void SetVerticesDirty () { return; }

	protected override void OnPopulateMesh (VertexHelper vh) { vh.Clear (); return; }
}
