// The host's walking and falling for the player prefab, which Unity's character controller and
// physics did: a tile a step along x and z, stopped by walls, and a fall wherever no floor tile
// or end block lies below.
using UnityEngine;

public class Walker : MonoBehaviour
{
    public float walkSpeed = 4f;
    public float fallSpeed = 8f;
    Vector3 target;
    public bool moving, grounded;

    /// <summary>Starts a step of one tile; false, and no step, where a wall stands there.</summary>
    public bool Walk(int dx, int dz)
    {
        Vector3 p = transform.position;
        target = new Vector3((float)System.Math.Round(p.x) + dx, p.y, (float)System.Math.Round(p.z) + dz);
        foreach (GameObject wall in GameObject.FindGameObjectsWithTag("wall"))
        {
            Vector3 d = wall.transform.position - target;
            if (System.Math.Abs(d.x) < 0.9f && System.Math.Abs(d.y) < 0.9f && System.Math.Abs(d.z) < 0.9f) return false;
        }
        return moving = true;
    }

    void Update()
    {
        Vector3 p = transform.position;
        float ground = float.NegativeInfinity;
        foreach (string tag in new[] { "floor", "EndWall" })
            foreach (GameObject block in GameObject.FindGameObjectsWithTag(tag))
            {
                Vector3 b = block.transform.position;
                if (System.Math.Abs(b.x - p.x) < 0.9f && System.Math.Abs(b.z - p.z) < 0.9f && b.y + 0.5f <= p.y - 0.5f + 1e-3f)
                    ground = System.Math.Max(ground, b.y + 0.5f);
            }
        grounded = p.y - 0.5f <= ground + 1e-3f;
        if (!grounded)
            p.y = System.Math.Max(p.y - fallSpeed * Time.deltaTime, ground + 0.5f);
        if (moving)
        {
            float step = walkSpeed * Time.deltaTime;
            Vector3 d = target - p;
            if (System.Math.Abs(d.x) + System.Math.Abs(d.z) <= step) { p.x = target.x; p.z = target.z; moving = false; }
            else { p.x += System.Math.Sign(d.x) * step; p.z += System.Math.Sign(d.z) * step; }
        }
        transform.position = p;
    }
}
