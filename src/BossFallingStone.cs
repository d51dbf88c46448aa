using System;
using UnityEngine;

/// <summary>
/// One of the pooled stones of the boss cage ("Bosses/fallingStone"). go() drops it from its
/// start height; a stone that meets the digger hurts it once and breaks.
/// </summary>
public class BossFallingStone : MonoBehaviour
{
    private const float GRAVITY = 20f;
    private const float MAX_SPEED = 15f;

    public SpriteRenderer stoneSprite;

    private bool isFalling = false;
    private float fallSpeed = 0f;
    private float fallenDistance = 0f;

    public void setZOrder(int order)
    {
        if (stoneSprite != null)
        {
            stoneSprite.sortingOrder = order;
        }
    }

    /// <summary>
    /// Stops and hides the stone back at its start height.
    /// </summary>
    public void destroyStone()
    {
        isFalling = false;
        fallSpeed = 0f;
        fallenDistance = 0f;
        Vector3 lp = transform.localPosition;
        transform.localPosition = new Vector3(lp.x, 0f, lp.z);
        if (gameObject.activeSelf)
        {
            gameObject.SetActive(false);
        }
    }

    public void go()
    {
        Vector3 lp = transform.localPosition;
        transform.localPosition = new Vector3(lp.x, 0f, lp.z);
        fallSpeed = 0f;
        fallenDistance = 0f;
        isFalling = true;
        if (!gameObject.activeSelf)
        {
            gameObject.SetActive(true);
        }
        FactorySound.factory().playStoneFalling();
    }

    void Update()
    {
        if (!isFalling || Time.deltaTime <= 0)
        {
            return;
        }
        fallSpeed = Math.Min(fallSpeed + GRAVITY * Time.deltaTime, MAX_SPEED);
        float step = fallSpeed * Time.deltaTime;
        Vector3 pos = transform.position;
        pos.y -= step;
        transform.position = pos;
        fallenDistance += step;

        Player player = InGameController.getPlayer();
        if (player != null && !player.isPlayerDead())
        {
            Vector3 playerPos = player.transform.position;
            // The digger's position is its feet; its body is the half field above them.
            float bodyY = playerPos.y + GC.worldBoxSize.y * 0.5f;
            if (Mathf.Abs(playerPos.x - pos.x) < 0.8f * GC.worldBoxSize.x && Mathf.Abs(bodyY - pos.y) < 0.8f * GC.worldBoxSize.y)
            {
                player.takeHitDamage(TORVORO.data().getInt("damage_boss_stone", 20), PlayerTriggerTypes.DeathStone);
                destroyStone();
                return;
            }
        }

        if (fallenDistance >= TORVORO.data().getInt("boss_stone_fall_distance", 14) * GC.worldBoxSize.y)
        {
            destroyStone();
        }
    }
}
