/*
 * Builds a three-slice quad whose left and right texture margins keep their proportions while the
 * middle stretches horizontally. Calculate turns the UV margin into a geometry inset using the
 * texture's tiling and pixel aspect and the accumulated scale of the object and its parents, then
 * writes 8 vertices and 6 triangles.
 */
using UnityEngine;

public class MUI_setup_SliceSides : MonoBehaviour {
	[Tooltip("Margin: how much texture \nat the sides will not\n be stretched [0-0.5]")]
	public float margin = 0.2f;

	// Use this for initialization
	void Start () {
		Calculate ();
	}
	
	public void Calculate()
	{
		// texture import scale
		Material m = GetComponent<Renderer>().sharedMaterial;
		// Without a material it logs and stops; a texture in _MainTex is also needed for the size
		// lookup below.
		if (!m) {
			Debug.Log("Missing material on obj: "+gameObject.name);
			return;
		}
		Vector2 scale = m.GetTextureScale("_MainTex");
		float rectScale = scale.x / scale.y;
		// texture size in pixels
		Texture t = m.GetTexture("_MainTex");
		// Example: tiling (1,1) and a 256x64 texture give 4; with a world scale of 8 by 1 this
		// becomes 0.5, so margin 0.2 insets 0.1 of the width, 0.8 world units, matching the 51.2
		// by 64 pixel aspect of the margin.
		rectScale *= t.width * 1.0f / t.height;

		// global scale applied to component object 
		Vector3 scale2 = transform.localScale;
		//  calculate global scale
		for (Transform tr=transform.parent; tr!=null; tr = tr.parent) {
			scale2.x *= tr.localScale.x;
			scale2.y *= tr.localScale.y;
			scale2.z *= tr.localScale.z;
		}

		// apply global scale, to get slice correct
		rectScale /= scale2.x;
		rectScale *= scale2.y;

		// generate mesh
		MeshFilter meshFilter = GetComponent<MeshFilter>();
		if(meshFilter == null)
		{
			Debug.LogError("MeshFilter not found!");
			return;
		}
		
		meshFilter.mesh = new Mesh();
        Mesh mesh = meshFilter.sharedMesh;
        mesh.Clear();
    	mesh.vertices = new Vector3[] {
        	// topleft        
		    new Vector3(-0.5f, 0.5f, 0),    
		    new Vector3(-0.5f + margin * rectScale, 0.5f, 0),  
		    new Vector3(0.5f - margin * rectScale, 0.5f, 0),       
		    new Vector3(0.5f, 0.5f, 0),
		    
		    new Vector3(-0.5f, -0.5f, 0),    
		    new Vector3(-0.5f + margin * rectScale, -0.5f, 0),  
		    new Vector3(0.5f - margin * rectScale, -0.5f, 0),       
		    new Vector3(0.5f, -0.5f, 0),
		      
    	};
    	mesh.uv = new Vector2[] {
        	// topleft        
		    new Vector2(0, 1),    
		    new Vector2(margin, 1),  
		    new Vector2(1-margin, 1),       
		    new Vector2(1, 1),
		    
		    new Vector2(0, 0),
		    new Vector2(margin, 0),  
		    new Vector2(1-margin, 0),       
		    new Vector2(1, 0),
		    
    	};
		mesh.triangles = new int[] { 0,1,4,		1,5,4,	1,2,5,
										2,6,5,		2,3,6,	3,7,6
									};
		mesh.RecalculateNormals();
		mesh.RecalculateBounds();
	}	
	
}
