/*
 * Helpers for building and placing scene objects. Utility creates a named GameObject, attaches it
 * under a parent, and then either resets its local position, rotation and scale or keeps the
 * values it had. The CSTransform extensions overwrite one axis of a Transform's position, rotation
 * or scale and leave the other two as read. CreateObject calls SetParent, and SetParent calls
 * ClearLocalTransform when asked to reset.
 */
using UnityEngine;

public class Utility
{
    /// <summary>
    /// Puts the transform at its parent's origin with no rotation and unit scale, so afterwards its
    /// world placement equals the parent's.
    /// </summary>
    public static void ClearLocalTransform(Transform t)
    {
        t.localPosition = Vector3.zero;
        t.localRotation = Quaternion.identity;
        t.localScale = Vector3.one;
    }

    /// <summary>
    /// The two-argument form always resets the new object's local transform, so the object lands
    /// exactly on the parent.
    /// </summary>
    public static GameObject CreateObject(string name,Transform parent)
    {
        return CreateObject(name, parent, true);
    }

    public static GameObject CreateObject(string name, Transform parent, bool bClearForm)
    {
        GameObject obj = new GameObject(name);
        SetParent(obj, parent, bClearForm);
        return obj;
    }

    /// <summary>
    /// Unity keeps the world placement when the parent changes, which shifts the local values. The
    /// three values are read before the assignment so the else branch can put them back, giving the
    /// child the same offset, rotation and scale relative to its new parent as it had relative to
    /// the old one.
    /// </summary>
    public static void SetParent(GameObject obj, Transform parent, bool bClearLocalTransform)
    {
        Vector3 lp = obj.transform.localPosition;
        Quaternion lr = obj.transform.localRotation;
        Vector3 ls = obj.transform.localScale;
        obj.transform.parent = parent;
        if (bClearLocalTransform)
        {
            ClearLocalTransform(obj.transform);
        }
        else
        {
            obj.transform.localPosition = lp;
            obj.transform.localRotation = lr;
            obj.transform.localScale = ls;
        }
    }
}

//---------------------------------------
/// <summary>
/// CSTransform
/// Transform 的擴展方法
/// </summary>
public static class CSTransform
{
    //x
    public static void SetLocalPositionX(this Transform transform, float x)
    {
        // Transform.localPosition returns a copy of the struct, so one axis cannot be assigned in
        // place. Each method therefore rebuilds the whole vector, takes the untouched axes from
        // the current value, and writes it back.
        Vector3 p = new Vector3(x, transform.localPosition.y, transform.localPosition.z);
        transform.localPosition = p;
    }

    //y
    public static void SetLocalPositionY(this Transform transform, float y)
    {
        Vector3 p = new Vector3(transform.localPosition.x, y, transform.localPosition.z);
        transform.localPosition = p;
    }

    //xy
    public static void SetLocalPositionXY(this Transform transform, float x, float y)
    {
        Vector3 p = new Vector3(x, y, transform.localPosition.z);
        transform.localPosition = p;
    }

    //z
    public static void SetLocalPositionZ(this Transform transform, float z)
    {
        Vector3 p = new Vector3(transform.localPosition.x, transform.localPosition.y, z);
        transform.localPosition = p;
    }

    // positionX
    public static void SetPositionX(this Transform transform, float x)
    {
        // Same pattern in world space: the untouched axes come from position, so their world
        // values stay as they were even under a rotated or scaled parent.
        Vector3 p = new Vector3(x, transform.position.y, transform.position.z);
        transform.position = p;
    }

    // positionY
    public static void SetPositionY(this Transform transform, float y)
    {
        Vector3 p = new Vector3(transform.position.x, y, transform.position.z);
        transform.position = p;
    }

    // positionZ
    public static void SetPositionZ(this Transform transform, float z)
    {
        Vector3 p = new Vector3(transform.position.x, transform.position.y, z);
        transform.position = p;
    }

    // localEulerAnglesX
    public static void SetLocalEulerAnglesX(this Transform transform, float x)
    {
        // Euler angles read back are computed from the stored rotation, so the untouched axes may
        // come back as different but equivalent angles, for example -90 read as 270.
        Vector3 ea = new Vector3(x, transform.localEulerAngles.y, transform.localEulerAngles.z);
        transform.localEulerAngles = ea;
    }

    // localEulerAnglesY
    public static void SetLocalEulerAnglesY(this Transform transform, float y)
    {
        Vector3 ea = new Vector3(transform.localEulerAngles.x, y, transform.localEulerAngles.z);
        transform.localEulerAngles = ea;
    }

    // localEulerAnglesZ
    public static void SetLocalEulerAnglesZ(this Transform transform, float z)
    {
        Vector3 ea = new Vector3(transform.localEulerAngles.x, transform.localEulerAngles.y, z);
        transform.localEulerAngles = ea;
    }

    // eulerAnglesX
    public static void SetEulerAnglesX(this Transform transform, float x)
    {
        Vector3 ea = new Vector3(x, transform.eulerAngles.y, transform.eulerAngles.z);
        transform.eulerAngles = ea;
    }

    // eulerAnglesY
    public static void SetEulerAnglesY(this Transform transform, float y)
    {
        Vector3 ea = new Vector3(transform.eulerAngles.x, y, transform.eulerAngles.z);
        transform.eulerAngles = ea;
    }

    // eulerAnglesZ
    public static void SetEulerAnglesZ(this Transform transform, float z)
    {
        Vector3 ea = new Vector3(transform.eulerAngles.x, transform.eulerAngles.y, z);
        transform.eulerAngles = ea;
    }

    // localScaleX
    public static void SetLocalScaleX(this Transform transform, float x)
    {
        Vector3 ea = new Vector3(x, transform.localScale.y, transform.localScale.z);
        transform.localScale = ea;
    }

    // localScaleY
    public static void SetLocalScaleY(this Transform transform, float y)
    {
        Vector3 ea = new Vector3(transform.localScale.x, y, transform.localScale.z);
        transform.localScale = ea;
    }

    // localScaleZ
    public static void SetLocalScaleZ(this Transform transform, float z)
    {
        Vector3 ea = new Vector3(transform.localScale.x, transform.localScale.y, z);
        transform.localScale = ea;
    }
}
//---------------------------------------------
