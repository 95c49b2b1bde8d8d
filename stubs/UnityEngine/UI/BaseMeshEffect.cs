// Stand-in for UnityEngine.UI.BaseMeshEffect and VertexHelper (Unity UI): a mesh effect edits a
// graphic's vertices (UIVertex, from the core) held in a VertexHelper as a triangle stream.
using System.Collections.Generic;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    /// <summary>
    /// A graphic's vertices, kept as a triangle stream (three vertices per triangle).
    /// </summary>
    public class VertexHelper
    {
        private readonly List<UIVertex> m_Vertices = new List<UIVertex>();

        public void GetUIVertexStream(List<UIVertex> stream)
        {
            stream.Clear();
            stream.AddRange(m_Vertices);
        }

        public void Clear()
        {
            m_Vertices.Clear();
        }

        public void AddUIVertexTriangleStream(List<UIVertex> verts)
        {
            m_Vertices.AddRange(verts);
        }
    }

    public abstract class BaseMeshEffect : UIBehaviour
    {
        public abstract void ModifyMesh(VertexHelper vh);
    }
}
