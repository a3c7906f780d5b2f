/*
 * Moves its own object to track a given transform on X and/or Y plus an offset, once
 * StartFollowing supplies the target; z is never changed.
 */
using UnityEngine;

public class FollowBall : MonoBehaviour 
{
    private bool isFollowing = false;
    private Transform player;
    private bool isMoveX = true; //是否随球体X轴移动
    private bool isMoveY = true; //是否随球体Y轴移动
    private float offsetX = 0;  //相机在X轴上偏移值
    private float offsetY = 0;  //相机在Y轴上偏移值
    
    /// <summary>
    /// LateUpdate runs after all Update calls, so the camera uses the ball's position for this
    /// frame. An axis that is switched off keeps the camera's current coordinate.
    /// </summary>
    void LateUpdate() 
    {
        if (!isFollowing || player == null)
            return;
        
        Vector3 playerPosition = player.transform.position;
        Vector3 cameraPos = this.transform.position;
        if (isMoveX)
            cameraPos.x = playerPosition.x + offsetX;
        if (isMoveY)
            cameraPos.y = playerPosition.y + offsetY;
       
        this.transform.position = cameraPos;
    }

    public void StartFollowing(Transform ball) 
    {
        player = ball;
        isFollowing = true;
    }

    /// <summary>
    /// Keeps the stored target, but following can resume only through StartFollowing, the only
    /// place that sets isFollowing back to true.
    /// </summary>
    public void StopFollowing() 
    {
        isFollowing = false;
    }

    public void SetIsMoveX(bool isMoveX)
    {
        this.isMoveX = isMoveX;
    }

    public void SetIsMoveY(bool isMoveY)
    {
        this.isMoveY = isMoveY;
    }

    public void SetMoveOffset(float x, float y)
    {
        offsetX = x;
        offsetY = y;
    }
}
