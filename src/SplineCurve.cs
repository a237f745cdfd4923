/*
 * Flattens a chain of points onto y = 0 and joins neighbours with cubic Bézier segments.
 * CalculateSpline fills per-point positions and tangents and per-segment parameters, and it must
 * run before any query. Segment i runs from pos[i] to pos[i+1], with t clamped to 0..1.
 */
using UnityEngine;

public class SplineCurve : MonoBehaviour {
	public Vector3[] pos;
	public Vector3[] dir;
	public Vector2[] par;

	public int SegmentsNum() { return pos.Length-1; }

	public int SectorsNum() {
		int c=0;
		for (int p=0; p<par.Length-1; p++) c+=(int)par[p].x;
		return c;
	}
	public int Sectors(int i) { return (int)par[i].x; }

	public void CalculateSpline(Transform[] point){
		pos = new Vector3[point.Length];
		dir = new Vector3[point.Length];
		par = new Vector2[point.Length];

		int p=0;
		for(p=0; p<point.Length; p++) {
			pos[p] = point[p].position;
			pos[p].y = 0;
		}

		for(p=0; p<point.Length; p++) {
			dir[p] = GetForwardControlPointDir (p);
		}

		const float kLine = 57f;
		const float kSeg = 23f;
		// par.x is the sector count and par.y the handle length, a third of the segment. For w =
		// 230, 230/(57+10) ≈ 3.43, which Sectors truncates to 3, and the handle is about 76.7.
		for(p=0; p<point.Length-1; p++) {
			float w = (pos[p]-pos[p+1]).magnitude;
			float sectorsSize = (kLine+w/kSeg);
			par[p] = new Vector2(w/sectorsSize, w/3);
		}
		// After the loop p is the last index; that point starts no segment, so it copies the
		// previous entry. At least two points are needed.
		par[p]=par[p-1];
	}

	public void MakeBridge(int i){
		// Setting both tangents along the chord makes this segment a straight line.
		dir[i] = (pos[i+1]-pos[i]).normalized;
		dir[i+1]=dir[i];
	}

	static Vector3 GetPoint (Vector3 p0, Vector3 p1, Vector3 p2, Vector3 p3, float t) {
		t = Mathf.Clamp01(t);
		float OneMinusT = 1 - t;
		return
			OneMinusT * OneMinusT * OneMinusT * p0 +
			3f * OneMinusT * OneMinusT * t * p1 +
			3f * OneMinusT * t * t * p2 +
			t * t * t * p3;
	}

	static Vector3 GetFirstDerivative (Vector3 p0, Vector3 p1, Vector3 p2, Vector3 p3, float t) {
		t = Mathf.Clamp01(t);
		float OneMinusT = 1 - t;
		return
			3f * OneMinusT * OneMinusT * (p1 - p0) +
			6f * OneMinusT * t * (p2 - p1) +
			3f * t * t * (p3 - p2);
	}

	private Vector3 GetForwardControlPointDir(int i){
		i = Mathf.Clamp(i, 0, pos.Length - 1);
		if (i == 0) {
			return (pos[1] - pos[0]).normalized;
		}
		else if (i == pos.Length - 1) {
			return (pos[i] - pos[i - 1]).normalized;
		}
		// Both neighbour directions are turned to the same side, averaged, then turned back; on a
		// straight run along +x this yields +x.
		Vector3 dL = (pos[i+1] - pos[i]).normalized;
		Vector3 dR = (pos[i-1] - pos[i]).normalized;
		dL = Rotate90L(dL);
		dR = Rotate90R(dR);
		return Rotate90R((dL+dR).normalized);
	}

	public Vector3 Rotate90R(Vector3 v){
		float tmp = v.x;
		v.x=v.z;
		v.z=-tmp;
		return v;
	}

	public Vector3 Rotate90L(Vector3 v){
		float tmp = v.x;
		v.x=-v.z;
		v.z=tmp;
		return v;
	}

	public Vector3 GetPoint(int i, float t) {
		// Both handles use segment i's length, pushed out along dir at the start and pulled back
		// along dir at the end.
		return GetPoint(pos[i], pos[i]+dir[i]*par[i].y, pos[i+1]-dir[i+1]*par[i].y, pos[i+1], t);
	}

	public Vector3 GetVelocity(int i, float t) {
		return GetFirstDerivative(pos[i], pos[i]+dir[i]*par[i].y, pos[i+1]-dir[i+1]*par[i].y, pos[i+1], t);
	}

	public Vector3 GetDirection(int i, float t) {
		return GetVelocity(i, t).normalized;
	}

	public Vector3 GetRight(int i, float t) {
		return Rotate90R(GetVelocity(i, t).normalized);
	}
}
