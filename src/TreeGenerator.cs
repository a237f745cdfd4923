/*
 * Builds a tree from leaf sprites as one mesh. Init scatters leaf points inside a profile given by
 * the shape curve, keeping them at least minLeavesDistance apart, and gives each a sprite index, a
 * scale and a shade. It then sorts them far to near from a fixed point and writes one quad per
 * leaf. Each quad's four vertices share the leaf position; corner offsets, scale and shade travel
 * in the vertex colors. TreeCameraUpdate supplies the global camera right and up vectors.
 */
using UnityEngine;

/// <summary>
/// Sets the global camera vectors from this object's orientation once at start, so later rotation
/// is not picked up.
/// </summary>
public class TreeCameraUpdate : MonoBehaviour{
    public void Start(){
        Shader.SetGlobalVector("_CameraRight", transform.right);
        Shader.SetGlobalVector("_CameraUp", transform.up);
    }
}

/// <summary>
/// One leaf: pos is in tree space, ISL packs sprite index, scale and shade as x, y and z, and dist
/// is the sort key.
/// </summary>
[System.Serializable]
public class TreeLeaf {

    public Vector3 pos; // Gizmos - Tree Position
    public Vector3 ISL; // Image Size Preset, Leave Colors
    public float dist;

}

public class TreeGenerator : MonoBehaviour {

    public AnimationCurve shape;
    public AnimationCurve fullLight;
    public AnimationCurve fullShadow;

    /// <summary>
    /// Sort measures from this fixed local point rather than from any live camera.
    /// </summary>
    public Vector3 cameraPosRelatedToTree = new Vector3(100, 100, 100);
    public int height = 15, radius = 6;
    public int maxLeaves = 300;
    public int sprites = 3;
    public float spriteAspectRatio = 2;
    public float minLeavesDistance = 1;
    public Vector2 leafScale = new Vector2(2, 3);
    public float shadowValue = 0.5f;
    public string saveName = "TREE_GENERATOR/Tree_1";

    private TreeLeaf[] leaves;
    private int leavesCount;

    /// <summary>
    /// Generates Tree preset.
    /// </summary>
    public void Init () {
        // Creates Leaves Array
        leaves = new TreeLeaf[maxLeaves];
        leavesCount = 0;

        // Randomizes Leaves
        for (int i = 0; i < maxLeaves * 5 && leavesCount < maxLeaves; i++) {
            // Each call adds at most one leaf, and rejected points still use up one of the
            // maxLeaves * 5 attempts, so fewer leaves than maxLeaves can result.
            CreateLeaf();
        }

        Debug.Log("Leaves generated: " + leavesCount);

        // Sort Leaves
        Sort();

        // Generate Mesh
        GenerateMesh();
    }

    /// <summary>
    /// Rejection-samples one leaf: a point in the unit disc plus a random height from 0 to 1
    /// survives only if it lies inside the shape at that height and, once scaled, clears every
    /// earlier leaf.
    /// </summary>
    void CreateLeaf() {
        // New Random Spawn
        Vector3 leafPos = Random.insideUnitSphere;
        // Zeroing y before taking the magnitude makes dist the horizontal distance from the trunk
        // axis, from 0 to 1.
        leafPos.y = 0;
        float dist = leafPos.magnitude;

        leafPos.y = Random.Range(0.0f, 1.0f);

        float area = shape.Evaluate(leafPos.y);
            

        // Example: if shape gives 0.4 at height 0.5, only points within 0.4 of the axis stay,
        // which is 2.4 units with radius 6.
        if (area < dist) return;


        float vYpos = leafPos.y;
        leafPos.x *= radius;
        leafPos.y *= height;
        leafPos.z *= radius;

        // This checks every kept leaf, so generation cost grows with the square of the leaf count.
        for (int i = 0; i < leavesCount; i++) {
            if ((leaves[i].pos - leafPos).sqrMagnitude < (minLeavesDistance * minLeavesDistance)) {
                return;
            }
        }
        float light = fullLight.Evaluate(vYpos);
        float shadow = fullShadow.Evaluate(vYpos);

        TreeLeaf leaf = new TreeLeaf();
        leaf.pos = leafPos;

        leaf.ISL = Vector3.zero;
        Vector3 ISL = leaf.ISL;

        // The integer Random.Range excludes its upper bound, giving 0 to sprites - 1.
        ISL.x = Random.Range(0, sprites); // Sprite index
        // With leafScale (2, 3) this gives 0.2 to 0.3.
        ISL.y = Random.Range(leafScale.x, leafScale.y) * 0.1f; // Bitmap scale
        // Shade runs from shadowValue to 1 as dist goes from the shadow curve value to the light
        // one, clamped by Lerp. For example, shadow 0.2, light 0.8, dist 0.5 and shadowValue 0.5
        // give 0.75.
        ISL.z = Mathf.Lerp(shadowValue, 1, (dist - shadow) / (light - shadow)); // Shadow value

        leaf.ISL = ISL;
        leaves[leavesCount++] = leaf;
    }

    /// <summary>
    /// Scores each leaf by squared distance from the fixed point divided by 1000, then
    /// selection-sorts the kept leaves by descending score, so farther leaves come first in the
    /// mesh.
    /// </summary>
    void Sort() {

        Vector3 cameraPos = cameraPosRelatedToTree;

       for (int i = 0; i < leaves.Length; i++) {
            TreeLeaf l = leaves[i];
            // Slots past leavesCount are never filled and stay null.
            if (l == null) continue;
            l.dist = Vector3.SqrMagnitude(l.pos - cameraPos) / 1000f;
        }

        for (int i = 0; i < leavesCount - 1; i++) {
            TreeLeaf first = leaves[i];
            for (int j = i + 1; j < leavesCount; j++) {
                TreeLeaf second = leaves[j];
                if (first.dist < second.dist) {
                    Swap(j, i);
                    first = leaves[i];
                }
            }
        }
    }

    void Swap(int a, int b) {
        TreeLeaf t = leaves[a];
        leaves[a] = leaves[b];
        leaves[b] = t;
    }

    /// <summary>
    /// Each leaf gets four vertices and two triangles, (0,1,2) and (0,2,3), in sorted order.
    /// </summary>
    void GenerateMesh() {
        // Generate Verticles Triangle Indices UV Color
        Vector3[] vertices = new Vector3[leavesCount * 4];
        int[] indices = new int[leavesCount * 6];
        Vector2[] uv = new Vector2[leavesCount * 4];
        Color[] colors = new Color[leavesCount * 4];

        float spriteUnit = 1.0f / sprites;

        for (int i = 0; i < leavesCount; i++) {
            TreeLeaf leaf = leaves[i];
            Vector3 pos = leaf.pos;

            int p = i * 4;
            vertices[p] = pos;
            vertices[p + 1] = pos;
            vertices[p + 2] = pos;
            vertices[p + 3] = pos;

            // UV x spans the leaf's sprite slot; for example, sprite 1 of 3 covers 0.333 to 0.667.
            float UVoffset = leaves[i].ISL.x * spriteUnit;
            float UVoffset2 = UVoffset + spriteUnit;

            // Odd leaves map the slot in the opposite horizontal direction to even ones against
            // the same color corners, so alternate leaves are mirrored.
            if (i % 2 == 1) {
                uv[p] = new Vector2(UVoffset, 0);
                uv[p + 1] = new Vector2(UVoffset, 1);
                uv[p + 2] = new Vector2(UVoffset2, 1);
                uv[p + 3] = new Vector2(UVoffset2, 0);
            }
            else {
                uv[p+3] = new Vector2(UVoffset, 0);
                uv[p+2] = new Vector2(UVoffset, 1);
                uv[p+1] = new Vector2(UVoffset2, 1);
                uv[p] = new Vector2(UVoffset2, 0);
            }

            float w = leaves[i].ISL.y;
            float shadow = leaves[i].ISL.z;

            // Red and green hold the corner, 0 or 1 across and 0 or 1 / spriteAspectRatio up (0.5
            // with aspect 2), blue holds the scale and alpha the shade.
            colors[p] = new Color(0, 0, w, shadow);
            colors[p + 1] = new Color(0, 1 / spriteAspectRatio, w, shadow);
            colors[p + 2] = new Color(1, 1 / spriteAspectRatio, w, shadow);
            colors[p + 3] = new Color(1, 0, w, shadow);


            int m = i * 6;
            indices[m] = p;
            indices[m + 1] = p + 1;
            indices[m + 2] = p + 2;
            indices[m + 3] = p;
            indices[m + 4] = p + 2;
            indices[m + 5] = p + 3;
        }

        Mesh = GetComponent<MeshFilter>().mesh;
        if (Mesh == null) Mesh = new Mesh();

        GetComponent<MeshFilter>().mesh = null;
        // Clearing first keeps old triangles from referring past a new, possibly shorter, vertex
        // array.
        Mesh.Clear();
        Mesh.vertices = vertices;
        Mesh.triangles = indices;
        Mesh.uv = uv;
        Mesh.colors = colors;
        Mesh.RecalculateBounds();

        GetComponent<MeshFilter>().mesh = Mesh;
    }

    Mesh Mesh;
}
