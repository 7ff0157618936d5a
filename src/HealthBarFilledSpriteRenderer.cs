using UnityEngine;

// The filled part of an enemy's health bar; its sibling SpriteRenderer gives the bar its colour.
public class HealthBarFilledSpriteRenderer : MonoBehaviour
{
}
