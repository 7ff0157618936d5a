using Entitas;
using UnityEngine;

// Sits on a view's game object, so the physics callbacks can find the entity they touched.
public class EntityLink : MonoBehaviour
{
    public Entity entity;
}
