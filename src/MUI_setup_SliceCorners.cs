/*
 * Builds a nine-slice quad of 4x4 vertices on the unit square, so the texture's corners keep a
 * fixed size while the edges and centre stretch. marginU and marginV set how much of the texture
 * forms the border. Calculate divides them by the object's own local scale and multiplies by
 * borderScale to get the border's geometry width; parent scale is not included. Start runs it
 * once, and it can be called again after rescaling.
 */
using UnityEngine;

public class MUI_setup_SliceCorners : MonoBehaviour {

	[Tooltip("horizontal \ntexture size \nin units")]
	public float marginU = 0.2f;
	[Tooltip("vertical \ntexture size \nin units")]
	public float marginV = 0.2f;
	[Tooltip("border size \nin units")]
	public float borderScale = 1.0f;

	void Start () {
		Calculate();
	}
	
	
	
	public void Calculate()
	{
		float u = marginU;
		float v = marginV;
		MeshFilter meshFilter = GetComponent<MeshFilter>();
		if(meshFilter == null)
		{
			Debug.LogError("MeshFilter not found!");
			return;
		}
		
		// A new mesh gives this object its own copy so no shared mesh asset is overwritten, and
		// sharedMesh then returns that same new mesh.
		meshFilter.mesh = new Mesh();
        Mesh mesh = meshFilter.sharedMesh;
        mesh.Clear();
		float ou = u;
		float ov = v;
		
		// apply scale and border scale
		Vector3 scale = transform.localScale;
		// Example: marginU 0.2 with x scale 4 and borderScale 1 gives u 0.05 in local units, which
		// is 0.2 world units, while the UV border still spans 0.2 of the texture.
		u /= scale.x;
		v /= scale.y;
		u *= borderScale;
		v *= borderScale;
		

    	// Vertices run in rows from top to bottom, four per row, so index = row * 4 + column; the
    	// UVs and triangles below rely on this order.
    	Vector3[] vertices = new Vector3[] {
        	// topleft     
		    new Vector3(-0.5f, 0.5f, 0),    
		    new Vector3(-0.5f + u, 0.5f, 0),  
		    new Vector3(0.5f - u, 0.5f, 0),       
		    new Vector3(0.5f, 0.5f, 0),
		    
		    new Vector3(-0.5f, 0.5f - v, 0),    
		    new Vector3(-0.5f + u, 0.5f - v, 0),  
		    new Vector3(0.5f - u, 0.5f - v, 0),       
		    new Vector3(0.5f, 0.5f - v, 0),

		    new Vector3(-0.5f, -0.5f + v, 0),      
		    new Vector3(-0.5f + u, -0.5f + v, 0),  
		    new Vector3(0.5f - u, -0.5f + v, 0),       
		    new Vector3(0.5f, -0.5f + v, 0),    

		    new Vector3(-0.5f, -0.5f, 0),    
		    new Vector3(-0.5f + u, -0.5f, 0),  
		    new Vector3(0.5f - u, -0.5f, 0),       
		    new Vector3(0.5f, -0.5f, 0)

		      
    	};
    	mesh.vertices = vertices;
		// uv coord
    	Vector2[] uv = new Vector2[] {
        	// topleft        
		    new Vector2(0, 1),    
		    new Vector2(ou, 1),  
		    new Vector2(1-ou, 1),       
		    new Vector2(1, 1),
		    
		    new Vector2(0, 1-ov),    
		    new Vector2(ou, 1-ov),  
		    new Vector2(1-ou, 1-ov),       
		    new Vector2(1, 1-ov),

		    new Vector2(0, ov),      
		    new Vector2(ou, ov),  
		    new Vector2(1-ou, ov),       
		    new Vector2(1, ov),    

		    new Vector2(0, 0),    
		    new Vector2(ou, 0),  
		    new Vector2(1-ou, 0),       
		    new Vector2(1, 0)

    	};
    	mesh.uv = uv;
    	// lightmap coordinates
    	Vector2[] uv2 = new Vector2[16];
    	for (int i=0; i<16; i++) {
	    	uv2[i].x = vertices[i].x * scale.x / 5;
	    	uv2[i].y = vertices[i].y * scale.y / 5;
    	}
    	mesh.uv2 = uv2;
    	
    	
		 // back triangles
		mesh.triangles = new int[] { 0,1,4,        1,5,4,        1,2,5,
										2,6,5,        2,3,6,        3,7,6,

										4,5,8,        5,9,8,        5,6,9,
										6,10,9,        6,7,10,        7,11,10,

										8,9,12,        9,13,12,        9,10,13,
										10,14,13,        10,11,14,        11,15,14		
									};
		mesh.RecalculateNormals();
		mesh.RecalculateBounds();
	}	
	
}
