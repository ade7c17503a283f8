/*
 * Recolours the glyph quads of a UI Text with a Gradient by rebuilding its mesh. ModifyMesh, run
 * by the UI mesh pipeline, passes the VertexHelper to ModifyVertices while the component is
 * active. ModifyVertices reads each quad as six stream vertices, cuts it into one band per pair of
 * neighbouring colour keys, adds the band vertices back, then rebuilds the triangles. isVertical
 * picks which pair of opposite edges the gradient runs between, and isMultiplyTextColor blends the
 * gradient into the existing vertex colours instead of replacing them.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

namespace UI.Extension
{
    [AddComponentMenu("UI/字体进行渐变", 777)]
    [RequireComponent(typeof(Text))]
    public class TextGradientColor : BaseMeshEffect
    {
        public Gradient gradientColor = new Gradient();
        public bool isVertical = true;
        public bool isMultiplyTextColor;
        /// <summary>
        /// Changes the caller's vertex through ref. The returned copy is ignored by the callers
        /// here.
        /// </summary>
        private UIVertex ApplyColor(ref UIVertex vertex, Color color)
        {
            if (isMultiplyTextColor)
            {
                vertex.color = Multiply(vertex.color, color);
            }
            else
            {
                vertex.color = color;
            }
            return vertex;
        }
        public override void ModifyMesh(VertexHelper vh)
        {
            if (!IsActive())
            {
                return;
            }
            ModifyVertices(vh);
        }
        /// <summary>
        /// Every attribute is interpolated at t, so a split edge keeps the glyph's texture mapping.
        /// The colour is the gradient at t, multiplied in multiply mode by the blend of the two end
        /// colours.
        /// </summary>
        private UIVertex LerpVertex(UIVertex from, UIVertex to, float t)
        {
            UIVertex vertex;
            vertex = new UIVertex();
            vertex.normal = Vector3.Lerp(from.normal, to.normal, t);
            vertex.position = Vector3.Lerp(from.position, to.position, t);
            vertex.tangent = Vector4.Lerp(from.tangent, to.tangent, t);
            vertex.uv0 = Vector2.Lerp(from.uv0, to.uv0, t);
            vertex.uv1 = Vector2.Lerp(from.uv1, to.uv1, t);
            vertex.color = gradientColor.Evaluate(t);
            if (isMultiplyTextColor)
            {
                Color tempColor = Color.Lerp(from.color, to.color, t);
                vertex.color = Multiply(tempColor, gradientColor.Evaluate(t));
            }
            else
            {
                vertex.color = gradientColor.Evaluate(t);
            }
            return vertex;
        }
        protected TextGradientColor()
        {
        }
        void ModifyVertices(VertexHelper vh)
        {

            List<UIVertex> vertexsList = new List<UIVertex>(vh.currentVertCount);
            vh.GetUIVertexStream(vertexsList);
            // The mesh is emptied after copying, and everything below rebuilds it from the copy.
            vh.Clear();
            // Each quad is two triangles in the stream (v0 v1 v2, v2 v3 v0), hence steps of 6.
            int jump = 6;
            

            for (int i = 0; i < vertexsList.Count; i += jump)


            {
                UIVertex old1, old2, old3, old4;
                if (isVertical)
                {
                    // Entries i and i+1 form the start edge and i+4 and i+3 the opposite edge,
                    // paired so that old1 faces old3 and old2 faces old4.
                    old1 = vertexsList[i];
                    old2 = vertexsList[i + 1];
                    old3 = vertexsList[i + 4];
                    old4 = vertexsList[i + 3];
                }
                else
                {
                    // Here the start edge is i and i+4 and the end edge is i+1 and i+2, which
                    // turns the gradient a quarter turn.
                    old1 = vertexsList[i];
                    old2 = vertexsList[i + 4];
                    old3 = vertexsList[i + 1];
                    old4 = vertexsList[i + 2];
                }

                {
                    UIVertex start1 = old1, start2 = old2;
                    for (int z = 0; z < gradientColor.colorKeys.Length; z++)
                    {
                        GradientColorKey colorKey = gradientColor.colorKeys[z];
                        if (z == 0)
                        {
                            // The first key colours the start edge, and start1 and start2 keep
                            // that edge so every middle key's time is measured from it.
                            ApplyColor(ref old1, colorKey.color);
                            ApplyColor(ref old2, colorKey.color);
                            start1 = old1; start2 = old2;
                        }
                        else if (z == gradientColor.colorKeys.Length - 1)
                        {
                            ApplyColor(ref old3, colorKey.color);
                            ApplyColor(ref old4, colorKey.color);
                            // The last key closes the final band, from the current split edge to
                            // the end edge. With two keys this band is the whole quad.
                            vh.AddVert(old1);
                            vh.AddVert(old2);
                            vh.AddVert(old4);
                            vh.AddVert(old4);
                            vh.AddVert(old3);
                            vh.AddVert(old1);
                        }
                        else
                        {
                            // A middle key splits the quad at its time, measured over the whole
                            // quad. The split edge becomes the start edge of the next band.
                            UIVertex temp1 = LerpVertex(start2, old4, colorKey.time);
                            vh.AddVert(old1);
                            vh.AddVert(old2);
                            vh.AddVert(temp1);
                            UIVertex temp2 = LerpVertex(start1, old3, colorKey.time);
                            vh.AddVert(temp1);
                            vh.AddVert(temp2);
                            vh.AddVert(old1);
                            old1 = temp2;
                            old2 = temp1;
                        }
                    }
                }



            }

            // Each quad yields (keys − 1) bands of 6 vertices, so 3 keys give 12 vertices and 4
            // triangles per quad, with triangles made from consecutive triples. With one key no
            // vertices are added, so this loop does not run.
            int count = (gradientColor.colorKeys.Length - 1) * 2 * 3;
            for (int i = 0; i < vh.currentVertCount;)
            {
                for (int j = 0; j < count; j += 3)
                {
                    vh.AddTriangle(i + j, i + j + 1, i + j + 2);
                }
                i += count;
            }
        }
        public static Color32 Multiply(Color32 lhs, Color32 rhs)
        {
            // The byte product shifted right by 8 approximates x·y/255: 255 with 128 gives 127,
            // and 255 with 255 gives 254.
            lhs.r = (byte)((lhs.r * rhs.r) >> 8);
            lhs.g = (byte)((lhs.g * rhs.g) >> 8);
            lhs.b = (byte)((lhs.b * rhs.b) >> 8);
            lhs.a = (byte)((lhs.a * rhs.a) >> 8);
            return lhs;
        }
    }
}
