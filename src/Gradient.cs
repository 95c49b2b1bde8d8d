/*
 * Adds a UI mesh effect that shades a Graphic's vertices with a two-color gradient, either bottom
 * to top or left to right. ModifyMesh copies the mesh into a flat vertex list and passes it to one
 * of two helpers. Each helper first finds the extent of the vertices on its axis, then colors each
 * vertex by where it sits in that range. The recolored list then replaces the mesh.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

[AddComponentMenu("UI/Effects/Gradient")]
public class Gradient : BaseMeshEffect {
    /// <summary>
    /// Color given to vertices at the bottom (vertical) or left (horizontal) edge; endColor goes to
    /// the opposite edge.
    /// </summary>
    [SerializeField]
    public Color32 startColor = Color.black;
    [SerializeField]
    public Color32 endColor = Color.white;

    /// <summary>
    /// Left unset, this is BottomToTop, the enum's first value.
    /// </summary>
    [SerializeField]
    private DirectionEnum direction ;

    enum DirectionEnum {
        /// <summary>下から上</summary>
        BottomToTop,

        /// <summary>左から右</summary>
        LeftToRight
    }

    public override void ModifyMesh(VertexHelper vh) {
        if (!IsActive()) {
            return;
        }

        // GetUIVertexStream expands indexed quads into a plain triangle list, so shared corners
        // appear once per triangle and are each recolored.
        var vertexList = new List<UIVertex>();
        vh.GetUIVertexStream(vertexList);

        int count = vertexList.Count;

        // An empty mesh returns here, before anything reads vertexList[0] or touches vh.
        if (count == 0) {
            return;
        }

        if (direction == DirectionEnum.BottomToTop) {
            ApplyGradientVertical(vertexList, 0, count);
        }
        else {
            ApplyGradientHorizontal(vertexList, 0, count);
        }

        // Clearing first drops the original vertices and indices, so the triangle stream fully
        // replaces the mesh.
        vh.Clear();
        vh.AddUIVertexTriangleStream(vertexList);
    }

    /// <summary>縦方向のグラデーションを施す</summary>
    private void ApplyGradientVertical(List<UIVertex> vertexList, int start, int end) {
        // Both bounds start at the first vertex, so the else-if cannot miss a value; a value can't
        // be both above the max and below the min.
        float bottomY = vertexList[0].position.y;
        float topY = vertexList[0].position.y;

        for (int index = start; index < end; ++index) {
            float y = vertexList[index].position.y;

            if (y > topY) {
                topY = y;
            }
            else if (y < bottomY) {
                bottomY = y;
            }
        }

        float height = topY - bottomY;

        for (int index = start; index < end; ++index) {
            UIVertex uiVertex = vertexList[index];

            // Color32.Lerp clamps t to 0..1; for example bottomY -10, topY 30 and y 10 give t 0.5,
            // a color midway between the two.
            uiVertex.color = Color32.Lerp(startColor, endColor, (uiVertex.position.y - bottomY) / height);

            vertexList[index] = uiVertex;
        }
    }

    /// <summary>横方向のグラデーションを施す</summary>
    private void ApplyGradientHorizontal(List<UIVertex> vertexList, int start, int end) {
        float leftX = vertexList[0].position.x;
        float rightX = vertexList[0].position.x;

        for (int index = start; index < end; ++index) {
            float x = vertexList[index].position.x;

            if (x > rightX) {
                rightX = x;
            }
            else if (x < leftX) {
                leftX = x;
            }
        }

        float width = rightX - leftX;

        for (int index = start; index < end; ++index) {
            UIVertex uiVertex = vertexList[index];

            // Same mapping on x: leftX 0, width 200 and x 50 give t 0.25.
            uiVertex.color = Color32.Lerp(startColor, endColor, (uiVertex.position.x - leftX) / width);

            vertexList[index] = uiVertex;
        }
    }
}
