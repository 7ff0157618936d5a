using Entitas;
using UnityEngine;

// The view of an entity: a pooled game object that follows the entity's position, plays the
// art's animations and links back to the entity.
public class ViewController : MonoBehaviour
{
    protected Collider2D collider;
    private EntityLink link;

    public Vector3 position
    {
        get { return transform.position; }
        set { transform.position = value; }
    }

    public void Link(Entity entity, Pool pool)
    {
        link = GetComponent<EntityLink>();
        if (link == null)
        {
            link = gameObject.AddComponent<EntityLink>();
        }
        link.entity = entity;
    }

    // Animated, the view grows from nothing to full size.
    public virtual void Show(bool animated)
    {
        gameObject.SetActive(true);
        transform.localScale = animated ? Vector3.zero : Vector3.one;
        if (animated)
        {
            LeanTween.scale(gameObject, Vector3.one, 0.3f);
        }
    }

    // Unlinked, so a pooled view that is hit before its next use reaches no entity.
    public virtual void Reset()
    {
        LeanTween.cancel(gameObject);
        link.entity = null;
    }

    public void Animate(string animationName)
    {
        Animator animator = GetComponentInChildren<Animator>();
        if (animator != null)
        {
            animator.SetTrigger(animationName);
        }
    }

    public void AnimateDamage()
    {
        Animate(Constants.Anim.GET_HIT);
    }
}
