/*
 * Shows a camera-attached mesh of 50 thin triangles only while the plane's throttle is above 1.01,
 * and animates them by throttle through the global shader values _SpeedY and _SpeedA.
 */
using UnityEngine;

public class Speed : MonoBehaviour {
	private float offset;
	private Renderer r;
	private Vector3[] vertices;
	private int[] triangles;
	private Vector2[] uv;

	int dropsCount = 50;

	public void Awake(){
		r = GetComponent<Renderer>();
	}

	public void Start () {
		Init();
	}

	public void LateUpdate(){


		PlaneBody plane = PlaneSteering.GetPlane();
		if(plane==null ||plane.GetTrottle()<1.01f) {
			r.enabled=false;	
			return;
		}
		r.enabled=true;	
		transform.position = PlaneCamera.t.position;
		transform.rotation = PlaneCamera.t.rotation;
		if(Time.timeScale>0) {
			offset += Time.deltaTime*plane.GetTrottle();
			// Wraps the scroll offset so it stays within 0..2 instead of growing without bound;
			// while time is paused, both values stay frozen.
			if(offset>2) offset -= 2;
			Shader.SetGlobalFloat("_SpeedY", offset);
			// Drops to 0 as throttle nears 1; a throttle of 1.5 gives 0.5.
			Shader.SetGlobalFloat("_SpeedA", plane.GetTrottle()-1);
		}
	}

	public void Init () {
		int count = dropsCount;
		float area = 50;

		vertices = new Vector3[count*3];
		uv = new Vector2[count*3];
		triangles = new int[count*3];

		for (int a=0; a<count; a++) {
			float x=Random.Range(-area, area);
			float y=Random.Range(-area, area)*0.5f;
			float z=Random.Range(300f, 200f);
			int a0 = a*3;
			int a1 = a0+1;
			int a2 = a1+1;
			float size=0.02f;
			// Each drop is one triangle: a far tip plus two corners at z 0, offset perpendicular
			// to (x,y) by 2% of its length; x=10, y=0 gives corners (10,0.2,0) and (10,-0.2,0).
			vertices[a0] = new Vector3(x, y, z);
			vertices[a1] = new Vector3(x-y*size, y+x*size, 0);
			vertices[a2] = new Vector3(x+y*size, y-x*size, 0);
			triangles[a0]=a0;
			triangles[a1]=a1;
			triangles[a2]=a2;
			// u cycles 0, 0.333, 0.666 and v cycles 0 to 2.8 in steps of 0.7, so neighbouring
			// drops sample different texture regions.
			float u=(a%3)*0.333f;
			float v=(a%5)*0.7f;
			uv[a0] = new Vector2 (u+0.15f,v+1);
			uv[a1] = new Vector2 (u,v);
			uv[a2] = new Vector2 (u+0.333f,v);
		}
		UpdateMesh();
	}



	public void UpdateMesh () {
		MeshFilter meshFilter = GetComponent<MeshFilter>();
		
		if(meshFilter==null) {
			Debug.LogError("MeshFilter not found!");
			return;
		}
		meshFilter.mesh = new Mesh();//we do this to make it writable
		
		Mesh mesh = meshFilter.sharedMesh;
		
		if (mesh==null) {
			mesh = new Mesh();
		}
		
		mesh.Clear();
		
		mesh.vertices = vertices;
		mesh.uv = uv;
		mesh.triangles = triangles;
		mesh.RecalculateNormals();
		mesh.RecalculateBounds();
	}
}
