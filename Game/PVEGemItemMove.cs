/*
 * Animates one gem along a list of path steps, then plays a short bounce at its final position.
 * StartMove stores the step list and draws a random speed. After that, each Move call advances the
 * gem's local position by one increment: first through Moving, which consumes steps from the front
 * of the list, then through Shocking, which pushes the gem back against its last direction of
 * travel, slows it and returns it to rest. Both phases share speedX, speedY, distance,
 * moveDistance and targetPos, and when the bounce ends the flags are cleared and gem.MoveFinished
 * is called.
 */
using System.Collections.Generic;
using UnityEngine;


public class PVEGemItemMove
{
    /// <summary>
    /// Range for the speed drawn once per StartMove, in local position units added to each moving
    /// axis per Move call.
    /// </summary>
    private const float SPEED_MIN = 15.0f;
    private const float SPEED_MAX = 30.0f;

    /// <summary>
    /// Added to each moving axis's speed magnitude after every path increment; at 0.0 the speed
    /// drawn in StartMove stays constant for the whole path.
    /// </summary>
    private const float ADD_SPEED = 0.0f;

    private PVEGemItem gem;
    private List<PVEDef.MovePath> pathList;      // 移动路径表

    /// <summary>
    /// False while the next path step still has to be set up; true while the gem is travelling
    /// towards targetPos.
    /// </summary>
    private bool isStartMoveGrid;   // 开始移动格子
    private float speed;                        // 速度
    private float speedX;                       // x轴速度
    private float speedY;                       // y轴速度
    /// <summary>
    /// Length of the current leg; a leg ends when moveDistance plus the next increment would reach
    /// it.
    /// </summary>
    private float distance;                     // 距离
    private float moveDistance;                 // 移动距离
    /// <summary>
    /// Target of the current path step while moving; during the bounce it holds the resting
    /// position the gem returns to.
    /// </summary>
    private Vector3 targetPos;                  // 目标位置

    /// <summary>
    /// Range of the outward bounce length drawn when the path runs out.
    /// </summary>
    private const float SHOCK_DIS_MIN = 6.0f;
    private const float SHOCK_DIS_MAX = 12.0f;
    /// <summary>
    /// Speed lost per call while bouncing outward and gained per call while returning.
    /// </summary>
    private const float SHOCK_ADD_SPEED = 2.3f;

    public PVEGemItemMove(PVEGemItem _gem)
    {       
        gem = _gem;

        Init();
    }

    private void Init()
    {
    }

    public void Destroy()
    {
 
    }

    public void StartMove(List<PVEDef.MovePath> _pathList)
    {
        // Cleared before the null check, so even an ignored call makes the next step be set up
        // from the gem's current position.
        isStartMoveGrid = false;

        if(gem == null || _pathList == null)
        {
            return;
        }

        // One speed per move; the float overload of Random.Range can return any value from 15 to
        // 30, for example 20 units per call.
        speed = Random.Range(SPEED_MIN, SPEED_MAX);

        // The list is kept by reference, so Moving removes finished steps from the caller's own
        // list.
        pathList = _pathList;

    }

    // 移动
    public void Move()
    {
        // Moving sets isStartShock once the path is empty, so each call runs exactly one of the
        // two phases.
        if (!isStartShock)
        {
            Moving();
        }
        else
        {
            Shocking();
        }
    }

    // 移动部分
    private bool isStartShock;
    /// <summary>
    /// isShockOver is false while the gem is pushed outward and true while it travels back to
    /// targetPos; both flags are cleared when the bounce completes.
    /// </summary>
    private bool isShockOver;
    private void Moving()
    {
        // With no list, before StartMove or after the bounce has begun, neither branch runs and
        // the call does nothing.
        if (gem != null && pathList != null && pathList.Count > 0)
        {
            if (!isStartMoveGrid)
            {
                // A transfer step places the gem at once and consumes the step; only one step is
                // handled per call, so consecutive transfer steps take one call each.
                if (pathList[0].isTransfer)
                {
                    gem.transform.localPosition = pathList[0].pos;

                    pathList.RemoveAt(0);

                    return;
                }

                isStartMoveGrid = true;

                targetPos = pathList[0].pos;
                distance = Mathf.Abs(Vector3.Distance(gem.transform.localPosition, targetPos));
                moveDistance = 0;

                // Equal x means a vertical step and equal y a horizontal one; anything else moves
                // both axes at speed × 1.4. With speed 20, a diagonal increment is (28, 28), about
                // 39.6 units long. If the target equals the current position, the first branch is
                // taken, and the next call snaps straight to the target because distance is 0.
                if (gem.transform.localPosition.x == targetPos.x)
                {
                    speedX = 0;
                    speedY = speed;
                }
                else if (gem.transform.localPosition.y == targetPos.y)
                {
                    speedX = speed;
                    speedY = 0;
                }
                else
                {
                    speedX = speed * 1.4f;
                    speedY = speed * 1.4f;
                }

                // The signs are applied after the magnitudes so that each axis points towards
                // targetPos.
                if(targetPos.x < gem.transform.localPosition.x)
                {
                    speedX *= -1;
                }

                if(targetPos.y < gem.transform.localPosition.y)
                {
                    speedY *= -1;
                }
            }
            else
            {
                // Setting up a step moves nothing; movement begins on the following call.
                Vector3 pos = gem.transform.localPosition;
                pos.x += speedX;
                pos.y += speedY;

                // Length of this increment, used to track progress along the leg instead of
                // comparing coordinates.
                float dis = Mathf.Abs(Vector3.Distance(gem.transform.localPosition, pos));
                // An increment is applied only if it stays short of the target; otherwise the gem
                // is placed exactly on targetPos, so it never overshoots. Example: distance 67 at
                // speed 20 gives positions 20, 40 and 60, and the call that would reach 80 snaps
                // to 67.
                if(moveDistance + dis < distance)
                {
                    moveDistance += dis;

                    gem.transform.localPosition = pos;

                    // Grows each nonzero axis away from zero by ADD_SPEED and keeps its sign.
                    if(speedX > 0)
                    {
                        speedX += ADD_SPEED;
                    }
                    else if(speedX < 0)
                    {
                        speedX -= ADD_SPEED;
                    }

                    if(speedY > 0)
                    {
                        speedY += ADD_SPEED;
                    }
                    else if(speedY < 0)
                    {
                        speedY -= ADD_SPEED;
                    }
                }
                else
                {
                    gem.transform.localPosition = targetPos;
                    // Removing the finished step and clearing isStartMoveGrid makes the next call
                    // set up the following step from this exact position.
                    pathList.RemoveAt(0);

                    isStartMoveGrid = false;
                }
            }
        }
        else if(gem != null && pathList != null && pathList.Count == 0)
        {
            // Dropping the list stops this branch from running again, so the bounce is started
            // only once.
            pathList = null;

            // The position where the path ended becomes the resting point the bounce returns to.
            targetPos = gem.transform.localPosition;

            if (!isStartShock)
            {
                isStartShock = true;

                distance = Random.Range(SHOCK_DIS_MIN, SHOCK_DIS_MAX);
                moveDistance = 0;

                // Each axis that was moving becomes 7.5 and keeps its direction, while an axis
                // that was still stays 0; the negation below then sends the gem back the way it
                // came. A last leg with speedX -20 and speedY 0 gives a bounce speed of (7.5, 0).
                if(speedX > 0)
                {
                    speedX = 7.5f;
                }
                else if(speedX < 0)
                {
                    speedX = -7.5f;
                }

                if(speedY > 0)
                {
                    speedY = 7.5f;
                }
                else if(speedY < 0)
                {
                    speedY = -7.5f;
                }
                // If both speeds are 0 here, as when StartMove receives an empty list on a fresh
                // instance, Shocking sees a zero increment and finishes in two calls without
                // moving the gem.
                speedX *= -1;
                speedY *= -1;
            }
        }
    }

    // 反弹部分
    private void Shocking()
    {
        if (!isShockOver)
        {
            Vector3 pos = gem.transform.localPosition;
            pos.x += speedX;
            pos.y += speedY;

            float dis = Mathf.Abs(Vector3.Distance(gem.transform.localPosition, pos));
            // The dis > 0 test ends the outward phase at once when both speeds are 0.
            if (dis > 0 && moveDistance + dis < distance)
            {
                gem.transform.localPosition = pos;
                moveDistance += dis;

                // Outward speed shrinks by SHOCK_ADD_SPEED per call but never below magnitude 1,
                // so the gem keeps creeping until the distance limit. From 7.5 it goes to 5.2,
                // then 2.9, then 1, because 2.9 - 2.3 would fall under 1. An axis at 0 stays 0.
                if (speedX > 1)
                {
                    if (speedX - SHOCK_ADD_SPEED > 1)
                    {
                        speedX -= SHOCK_ADD_SPEED;
                    }
                    else
                    {
                        speedX = 1;
                    }
                }
                else if (speedX < -1)
                {
                    if (speedX + SHOCK_ADD_SPEED < -1)
                    {
                        speedX += SHOCK_ADD_SPEED;
                    }
                    else
                    {
                        speedX = -1;
                    }
                }

                if (speedY > 1)
                {
                    if (speedY - SHOCK_ADD_SPEED > 1)
                    {
                        speedY -= SHOCK_ADD_SPEED;
                    }
                    else
                    {
                        speedY = 1;
                    }
                }
                else if (speedY < -1)
                {
                    if (speedY + SHOCK_ADD_SPEED < -1)
                    {
                        speedY += SHOCK_ADD_SPEED;
                    }
                    else
                    {
                        speedY = -1;
                    }
                }
            }
            else
            {
                // The outward leg is over: distance becomes the gap back to the resting point and
                // the speed is reversed, so the return starts slow and then accelerates.
                isShockOver = true;

                distance = Mathf.Abs(Vector3.Distance(gem.transform.localPosition, targetPos));
                moveDistance = 0;
                speedX *= -1;
                speedY *= -1;
            }
        }
        else
        {
            Vector3 pos = gem.transform.localPosition;
            pos.x += speedX;
            pos.y += speedY;

            float dis = Mathf.Abs(Vector3.Distance(gem.transform.localPosition, pos));
            // Return increments grow by SHOCK_ADD_SPEED each call; once the next one would reach
            // the resting point, the gem is placed exactly on it.
            if (moveDistance + dis < distance)
            {
                moveDistance += dis;

                gem.transform.localPosition = pos;

                if (speedX > 0)
                {
                    speedX += SHOCK_ADD_SPEED;
                }
                else if (speedX < 0)
                {
                    speedX -= SHOCK_ADD_SPEED;
                }

                if (speedY > 0)
                {
                    speedY += SHOCK_ADD_SPEED;
                }
                else if (speedY < 0)
                {
                    speedY -= SHOCK_ADD_SPEED;
                }
            }
            else
            {
                // Clearing both flags lets a later StartMove run again; until then Move does
                // nothing, because pathList is null.
                gem.transform.localPosition = targetPos;

                isStartShock = false;
                isShockOver = false;

                gem.MoveFinished();
            }
        }
    }

}
