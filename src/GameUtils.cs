/*
 * Helpers shared by other scripts: searching and clearing transforms, delayed callbacks run as
 * coroutines, icon layout, geometry tests and yes/no dialogs. Delay and PlayAnimAndExec run their
 * timing on a coroutine owner, which defaults to the GameRuntime singleton, so their callbacks
 * fire only while that owner keeps running.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Collections;

// common functions which used by other scripts.
public class GameUtils
{
    private static UnityRate unityRate = new UnityRate();
    
    // find child recurively.
    public static Transform FindChildRecursive(Transform parent, string childName)
    {
        Transform result = null;
        // Searches depth-first. Once a match is held, deeper searches stop, but a later sibling
        // with the same name still replaces it. Returns null when nothing matches.
        foreach (Transform itor in parent)
        {
            if (itor.name == childName)
            {
                result = itor;
            }
            if (result == null)
            {
                result = FindChildRecursive(itor, childName);
            }
        }
        return result;
    }

    // remove all children.
    public static void RemoveAllChildren(Transform parent)
    {
        // Children are collected first so none is destroyed while the transform is being
        // enumerated. Destroy takes effect at the end of the frame, so childCount stays the same
        // until then.
        List<GameObject> objs = new List<GameObject>();
        foreach (Transform itor in parent)
        {
            objs.Add(itor.gameObject);
        }
        foreach (GameObject obj in objs)
        {
            GameObject.Destroy(obj);
        }
    }

    // 0 => O, used in string display
    public static string NumWithO(int n)
    {
        string str = n.ToString();
        // Example: 1090 becomes "1O9O".
        return str.Replace('0', 'O');
    }

    // delay callback
    private static IEnumerator DoDelay(float time, Action callback)
    {
        yield return new WaitForSeconds(time);
        if (callback != null)
        {
            callback();
        }
    }

    public static void Delay(float time, Action callback)
    {
        Delay(time, Singleton<GameRuntime>.Instance, callback);
    }

    public static void Delay(float time, MonoBehaviour owner, Action callback)
    {
        // A time of exactly zero runs the callback right away inside this call. Any other time
        // waits in a coroutine on owner, which stops if owner is disabled or destroyed.
        if (time == 0.0f)
        {// no delay, just callback
            if (callback != null)
            {
                callback();
            }
        }
        else
        {
            owner.StartCoroutine(DoDelay(time, callback));
        }
    }

    // align objects abount TextAlignment.Left/Right/Center
    public static void PlaceIcons(GameObject objTamplate, Vector3 centerPos, int nCount, float fSpace, TextAlignment align)
    {
        Transform parent = objTamplate.transform.parent;
        // Clones are only ever added here, never removed. The template's parent should therefore
        // hold only these icons, and the template itself counts as the first one.
        for (int i = parent.childCount; i < nCount; ++i)
        {
            GameObject obj = (GameObject)GameObject.Instantiate(objTamplate);
            obj.transform.parent = parent;
            obj.transform.localScale = objTamplate.transform.localScale;
        }

        float fStartX = 0.0f;
        switch (align)
        {
            case TextAlignment.Left:
                fStartX = 0;
                break;
            case TextAlignment.Right:
                fStartX = -(nCount - 1) * fSpace;
                break;
            case TextAlignment.Center:
                // Centre example with fSpace 10: four icons start at -15, giving -15, -5, 5 and
                // 15; three start at -10, giving -10, 0 and 10. Right alignment puts the last icon
                // at centerPos, and Left puts the first one there.
                fStartX = -(nCount % 2 == 0 ? (nCount / 2 - 0.5f) * fSpace : nCount / 2 * fSpace);
                break;
        }


        for (int i = 0; i < parent.childCount; ++i)
        {
            Transform t = parent.GetChild(i);
            if (i < nCount)
            {
                t.gameObject.SetActive(true);
                t.localPosition = new Vector3(centerPos.x + fStartX + i * fSpace, centerPos.y, centerPos.z);
            }
            else
            {
                // Extra children left from an earlier, larger count are hidden rather than
                // destroyed.
                t.gameObject.SetActive(false);
            }
        }
    }

    public static void PlayAnimAndExec(Animation anim, string name, Action callback)
    {
        AnimationClip clip = anim.GetClip(name);
        // if can't find this animation, just exec
        if (!clip)
        {
            if (callback != null)
            {
                callback();
            }
            return;
        }

        // The callback waits for the clip's full length through the default Delay owner, not on
        // the animation's own object.
        float delay = clip.length;
        anim.Play(name, PlayMode.StopAll);
        Delay(delay, callback);
    }

    // Is a ray intersect with a ShperCollider?
    public static bool RayShpereIntersection(Ray ray, Vector3 vCenter, float fRadius, ref Vector3 vInter)
    {
        float lensqr = ray.direction.sqrMagnitude;
        Vector3 v = ray.origin - vCenter;
        float sdist = 2 * Vector3.Dot(v, ray.direction);
        float sqrdist = v.sqrMagnitude - fRadius * fRadius;
        // Solves |origin + t·direction − centre|² = r² as a quadratic in t; the discriminant shows
        // whether the line meets the sphere.
        float discriminant = sdist * sdist - 4 * lensqr * sqrdist;
        if (discriminant < 0)
            return false;
        // Takes the smaller root, which is the nearer hit along the ray. A negative result means
        // that point lies behind the ray origin.
        float res = (-sdist - Mathf.Sqrt(discriminant)) / (2 * lensqr);
        vInter = ray.origin + ray.direction * res;
        return true;
    }

    // is a AABB visible in camera
    public static bool IsVisibleByCamera(Bounds aabb, Camera camera)
    {
        // The frustum planes are recomputed on every call.
        Plane[] planes = GeometryUtility.CalculateFrustumPlanes(camera);
        return GeometryUtility.TestPlanesAABB(planes, aabb);
    }
    
    // convert. Vector4 may not represent a 3d vector(it may be a point)
    // use the following functions
    public static Vector3 ConvertToV3(Vector4 v)
    {
        return new Vector3(v.x, v.y, v.z);
    }

    public static Vector2 ConvertToV2(Vector3 v)
    {
        return new Vector2(v.x, v.y);
    }

    // suqare distance of tow points
    public static float DistSqVector2(Vector3 v1, Vector3 v2)
    {
        // Only x and y count; z is ignored.
        float dX = v1.x - v2.x;
        float dY = v1.y - v2.y;
        return dX * dX + dY * dY;
    }

    // AskToRateGame
    public static void RateGame()
    {
        DialogManager.Instance.ShowSelectDialog("Enjoying This Game?\n\nIf so, please rate this game with 5 stars!", delegate(bool isYes)
            {
                // Acts only on a yes answer; a no does nothing here.
                if (isYes)
                {
                    unityRate.SendToRating();
                }
            });
    }

    // quit game
    public static void AskForQuit()
    {
        DialogManager.Instance.ShowSelectDialog("Really want to quit game?", delegate(bool isYes)
        {
            if (isYes)
            {
                Application.Quit();
            }
        });
    }
}
