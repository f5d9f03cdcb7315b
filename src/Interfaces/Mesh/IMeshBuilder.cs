/*
 * Disposable builder contract for a mesh: the Add methods create nodes, edges, faces, standard
 * elements, polygons and polyhedra under caller-given ids, supports are found by string solver id,
 * and Save takes a target file path.
 */
using System;
using System.Collections.Generic;
using Melmedex.Rom.Interop.Mesh;

namespace Melmedex.Rom.Interop.Interfaces.Mesh
{
    public interface IMeshBuilder : IDisposable
    {
        INode AddNode(int nodeId);
        IEdgeDefinition AddEdge(int edgeId);
        IFaceDefinition AddFace(int faceId);
        IElementDefinition AddStandardElement(int id, ElementType type);
        IPolygonDefinition AddPolygon(int id);
        IPolyhedronDefinition AddPolyhedron(int id);

        IReadOnlyList<ISupport> Supports { get; }
        ISupport GetSupportById(string solverId);

        void Save(string meshFilePath);

        void BuildExteriorMesh();
    }
}
