/*
 * Places the hangar shadow under the displayed plane. When PlayerPlanes.currentPlane changes, it
 * waits two frames and applies the plane's shadow texture. It then moves itself under the main
 * bone's parent at height 20.05 and turns the renderer on.
 */
using UnityEngine;
using System.Collections;

public class PlaneShadowHangar : MonoBehaviour 
{
    public void Awake()
    {
        r = GetComponent<Renderer>();
    }


    public void Update()
    {
        if(plane==PlayerPlanes.currentPlane)
            return;

        plane = PlayerPlanes.currentPlane;

        StartCoroutine(UpdateLater());
    }

    public IEnumerator UpdateLater()
    {
        yield return null;
        yield return null;

        // A missing plane, body or bone ends the update early. With no bone, the texture is set
        // but the renderer is not enabled here.
        if(plane==null)
        {
            yield break;
        }

        PlaneBody pb = plane.GetComponent<PlaneBody>();

        if(pb==null)
        {
            yield break;
        }

        r.material.mainTexture = pb.shadow;

        if(pb.mainBone==null)
        {
            yield break;
        }

        Vector3 pos = pb.mainBone.parent.position;
        pos.y = 20.05f;

        transform.position = pos;

        r.enabled = true;
    }

    private GameObject plane;

    private Renderer r;
}
