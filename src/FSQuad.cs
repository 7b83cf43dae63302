/*
 * Serializable 3D rectangle defined by a center, a normal, an up direction and a width and height.
 * Its rotation is LookRotation(normal, -up), whose x axis runs along cross(normal, up) and whose y
 * axis runs against up; the containment test and the matrices use that frame.
 */
using System;
using UnityEngine;

[Serializable]
public struct FSQuad
{
    public Vector3 position;
    public Vector3 normal;
    public Vector3 up;
    public Vector2 size;

    public FSQuad(Vector3 position, Vector3 normal, Vector3 up, Vector2 size)
    {
        this.position = position;
        this.normal = normal;
        this.up = up;
        this.size = size;
    }

    /// <summary>
    /// a and b set one edge and the width, and c sets the height across that edge. Example: a
    /// (0,0,0), b (2,0,0) and c (0,3,0) give center (1,1.5,0), normal (0,0,1), up (0,-1,0) and size
    /// (2,3). Collinear points give a zero normal.
    /// </summary>
    public static FSQuad From3Points(Vector3 a, Vector3 b, Vector3 c)
    {
        Vector3 x = (b - a).normalized;
        Vector3 z = Vector3.Cross(x, (c - a).normalized).normalized;
        Vector3 y = Vector3.Project(c - a, Vector3.Cross(z, x));
        Vector3 center = (a + b) * .5f + y * .5f;
        Vector2 size = new Vector2((a - b).magnitude, y.magnitude);
        return new FSQuad(center, z, -y.normalized, size);
    }

    public Quaternion GetRotation()
    {
        return Quaternion.LookRotation(normal, -up);
    }

    /// <summary>
    /// Multiplies size by (x,y) and then adds (z,w), so size (2,3) with offset (1,1,0.5,0) becomes
    /// (2.5,3).
    /// </summary>
    public FSQuad WithSizeOffset(Vector4 sizeOffset)
    {
        FSQuad q = new FSQuad(position, normal, up, size);
        q.size *= new Vector2(sizeOffset.x, sizeOffset.y);
        q.size += new Vector2(sizeOffset.z, sizeOffset.w);
        return q;
    }

    /// <summary>
    /// a and b lie on the up side and c and d on the opposite side. up is used as given, so the
    /// corners match size only when up is unit length and perpendicular to normal.
    /// </summary>
    public void GetQuadVertices(out Vector3 a, out Vector3 b, out Vector3 c, out Vector3 d)
    {
        Vector3 vUp = up * 0.5f * size.y;
        Vector3 vRight = Vector3.Cross(normal, up) * 0.5f * size.x;
        a = this.position + vUp - vRight;
        b = this.position + vUp + vRight;
        c = this.position - vUp - vRight;
        d = this.position - vUp + vRight;
    }

    public bool Contains(Vector3 pos)
    {
        Vector3 a, b, c, d;
        GetQuadVertices(out a, out b, out c, out d);
        return Contains(pos, a, b, c);
    }

    /// <summary>
    /// Measured from corner a, the local x must lie strictly between 0 and the length of ab, and
    /// the local y strictly between 0 and the length of ac. Points on the edges therefore fail, and
    /// distance from the plane is ignored.
    /// </summary>
    public bool Contains(Vector3 pos, Vector3 a, Vector3 b, Vector3 c)
    {
        Vector3 ab = b - a;
        Vector3 ac = c - a;
        Vector3 loc = (Quaternion.LookRotation(normal, -up)).Inverse() * (pos - a);
        if(loc.x > 0 && loc.x * loc.x < ab.sqrMagnitude &&
           loc.y > 0 && loc.y * loc.y < ac.sqrMagnitude)
        {
            return true;
        }
        return false;
    }

    public bool Raycast(Ray ray, out Vector3 hitPt, out float z, bool twoSided)
    {
        Vector3 a, b, c, d;
        GetQuadVertices(out a, out b, out c, out d);

        if (!twoSided)
        {
            // cull backsides
            if (Vector3.Dot(ray.direction, this.normal) >= 0)
            {
                z = -1;
                hitPt = Vector3.zero;
                return false;
            }
        }

        // Plane.Raycast returns false when the ray is parallel to the plane or the plane lies
        // behind the ray's origin.
        Plane p = new Plane(this.normal, a);
        if(p.Raycast(ray, out z))
        {
            hitPt = ray.origin + ray.direction * z;
            return Contains(hitPt, a, b, c);
        }
        hitPt = Vector3.zero;
        return false;
    }

    public Matrix4x4 GetWorldToLocalMatrix()
    {
        return GetLocalToWorldMatrix().inverse;
    }

    public Matrix4x4 GetLocalToWorldMatrix()
    {
        // The scale is the size, so local -0.5..0.5 spans the quad; a zero size gives a singular
        // matrix, and then the inverse fails.
        return Matrix4x4.TRS(position, GetRotation(), new Vector3(size.x, size.y, 1));
    }
}
