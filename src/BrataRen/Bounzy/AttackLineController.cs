/*
 * Draws an animated attack line: Draw places the line's two points and an end marker, and while
 * Toggle has turned it on, Update scrolls the line texture so the pattern appears to move.
 */
using UnityEngine;

namespace BrataRen.Bounzy
{
    public class AttackLineController : MonoBehaviour
    {
        public GameObject lineEnd;
        public LineRenderer line;

        private bool isActive = false;

        private void Update()
        {
            if (isActive)
            {
                line.material.mainTextureOffset = new Vector2(line.material.mainTextureOffset.x +
                                                              Time.deltaTime * -2.5f, 0.0f);
            }
        }

        public void Toggle(bool value)
        {
            gameObject.SetActive(value);
            isActive = value;
        }

        public void Draw(Vector3 start, Vector3 end, Vector3 endDiff)
        {
            line.SetPosition(0, start);
            line.SetPosition(1, end - endDiff);
            lineEnd.transform.position = end;
            // The texture repeat scales with the drawn segment's length, start to end minus
            // endDiff, so a 4-unit segment repeats the texture 10 times and the pattern keeps the
            // same spacing at any length.
            line.material.mainTextureScale = new Vector2(2.5f * ((start - end + endDiff).magnitude), 1.0f);
        }
    }
}
