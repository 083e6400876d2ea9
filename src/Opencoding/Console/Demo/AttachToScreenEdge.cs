/*
 * Runs once at startup to move and stretch this object into a 15-unit-thick bar just outside the
 * left, right or bottom edge of the main camera's orthographic view, spanning that edge's full
 * length.
 */
using UnityEngine;

namespace Opencoding.Console.Demo
{
    class AttachToScreenEdge : MonoBehaviour
    {
        [SerializeField]
        Edge _edge;

        enum Edge
        {
            LEFT,
            RIGHT,
            BOTTOM
        }

        void Start()
        {
            float width = 15;
            float halfWidth = width / 2;

            Camera mainCamera = Camera.main;
            // orthographicSize is half the view height, and multiplying by aspect gives half the
            // width. With size 5 and aspect 1.6, the half width is 8.
            float cameraHeight = mainCamera.orthographicSize;
            float cameraWidth = cameraHeight * mainCamera.aspect;

            switch(_edge)
            {
                case Edge.LEFT:
                    // The centre sits half the bar's thickness past the edge, so the inner face
                    // lines up with the edge: x = -8 - 7.5 = -15.5 and the scale is (15, 10, 1).
                    transform.position = new Vector3(-cameraWidth - halfWidth, 0, 0);
                    transform.localScale = new Vector3(width, cameraHeight * 2, 1);
                    break;

                case Edge.RIGHT:
                    transform.position = new Vector3(cameraWidth + halfWidth, 0, 0);
                    transform.localScale = new Vector3(width, cameraHeight * 2, 1);
                    break;

                case Edge.BOTTOM:
                    transform.position = new Vector3(0, -cameraHeight - halfWidth, 0);
                    transform.localScale = new Vector3(cameraWidth * 2, width, 1);
                    break;
            }
        }
    }
}
