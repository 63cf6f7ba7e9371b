/*
 * Holds one stroke's points in a deque and tracks how long the stroke has lived. CheckPoint only
 * reports whether a position is far enough from the last stored point, and AddPoint appends
 * without checking. UpdateStatus ages the line and returns true once, when it dies.
 */
using Nito;
using UnityEngine;
using UnityEngine.UI;

class PaintLine {
    public bool IsDead;
    public float lifeTimer;
    public float dequeTimer;
    public int DrawRadius = 4;
    public Color DrawColor = Color.red;
    public float TimeToLive = 1f;
    public float RemoveTime = 0.01f;
    public int DistanceToInterpolate = 4;
    public Deque<Vector3> mousePositions = new Deque<Vector3>();

    public PaintLine(int radius, Color color, float TTL, float time, int maxDistance)
    {
        DrawRadius = radius;
        DrawColor = color;
        TimeToLive = TTL;
        RemoveTime = time;
        DistanceToInterpolate = maxDistance;
        dequeTimer = 0;
        lifeTimer = 0;
        IsDead = false;
    }

    public bool CheckPoint(Vector3 pos)
    {
        if (mousePositions.Count > 0)
        {
            // A point closer than twice DrawRadius to the last one is rejected: with radius 4, a
            // point 7 units away fails and one 8 units away passes.
            if ((pos - mousePositions.PeekFromBack()).magnitude < 2 * DrawRadius)
            {
                return false;
            }
        }

        return true;
    }

    public bool AddPoint(Vector3 pos)
    {
        mousePositions.AddToBack(pos);
        return true;
    }

    public bool UpdateStatus()
    {
        if (!IsDead)
        {
            // Adds frame time, so calling this more than once per frame ages the line faster.
            lifeTimer += Time.deltaTime;

            if (lifeTimer >= TimeToLive)
            {
                IsDead = true;

                return true;
            }
        }

        return false;
    }
}
