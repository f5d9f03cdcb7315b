/*
 * Builds a mixed mesh through IMeshBuilder from the configuration in MixedMeshCfg, saves it to a
 * temp file, loads it back through MeshFactory and checks every value. The configuration sets
 * exactly how many nodes, edges, faces, elements and table entries the builder may add, so the
 * builder code and the counts in MixedMeshCfg must change together. The builder hands out id lists
 * that the tests fill in place. Other tests check that lookups on the loaded mesh return null for
 * absent ids, and that the builder throws when it goes past its configured counts or is used on a
 * loaded mesh.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using Melmedex.Rom.Interop.Configuration;
using Melmedex.Rom.Interop.Interfaces.Mesh;
using Melmedex.Rom.Interop.Mesh;
using Xunit;

namespace Melmedex.Rom.Interop.Tests
{
    public class MeshTests
    {
        /// <summary>
        /// The caller owns the returned configuration and has to dispose of it. Its counts must
        /// match what BuildAndSaveMixedMesh adds, or the builder throws.
        /// </summary>
        internal static MeshDataCfg MixedMeshCfg()
        {
            var cfg = new MeshDataCfg { Unit = "mm" };
            cfg.NodeDataCfg.Count = 12;
            cfg.NodeDataCfg.Dimension = 3;
            cfg.EdgeDataCfg.Count = 2;
            // Two edges of two nodes each give a connectivity table size of 4.
            cfg.EdgeDataCfg.ConnectivityTableSize = 4;
            cfg.FaceDataCfg.Count = 2;
            cfg.FaceDataCfg.ConnectivityTableSize = 9;
            StdElementDataCfg std = cfg.ElementDataCfg.ConfigureStdElementData();
            std.Count = 2;
            // 12 is the Hex8's 8 nodes plus the Tet4's 4.
            std.ConnectivityTableSize = 12;
            UserElementDataCfg user = cfg.ElementDataCfg.ConfigureUserElementData();
            PolygonDataCfg polygons = user.ConfigurePolygonData();
            polygons.Count = 1;
            polygons.ConnectivityTableSize = 6;
            PolyhedronDataCfg polyhedra = user.ConfigurePolyhedronData();
            polyhedra.Count = 1;
            polyhedra.ConnectivityTableSize = 17;
            RegionCfg region = cfg.AddRegion();
            region.SolverId = "body";
            region.Caption = "Body";
            // The node support covers all 12 nodes. The element support covers all four elements:
            // two standard ones, the polygon and the polyhedron.
            SupportCfg nodes = region.AddSupport();
            nodes.SolverId = "body.nodes";
            nodes.EntitiesType = SupportEntityType.Node;
            nodes.EntityCount = 12;
            SupportCfg elements = region.AddSupport();
            elements.SolverId = "body.elements";
            elements.EntitiesType = SupportEntityType.Element;
            elements.EntityCount = 4;
            return cfg;
        }

        /// <summary>
        /// Writes into a list the builder hands out and never resizes it, so the list must already
        /// hold at least as many slots as there are ids.
        /// </summary>
        private static void SetNodeIds(IList<int> target, params int[] ids)
        {
            for (int i = 0; i < ids.Length; i++)
            {
                target[i] = ids[i];
            }
        }

        private static string BuildAndSaveMixedMesh()
        {
            string file = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".rommesh");
            using MeshDataCfg cfg = MixedMeshCfg();
            using IMeshBuilder builder = MeshFactory.CreateNewMesh(cfg);
            // Node ids run from 1 to 12 with coordinates (id, 2·id, 3·id), so node 7 comes back as
            // (7, 14, 21).
            for (int id = 1; id <= 12; id++)
            {
                INode node = builder.AddNode(id);
                node.Coordinates[0] = id;
                node.Coordinates[1] = 2 * id;
                node.Coordinates[2] = 3 * id;
            }
            SetNodeIds(builder.AddEdge(101).NodeIds, 1, 2);
            SetNodeIds(builder.AddEdge(102).NodeIds, 2, 3);
            IFaceDefinition quad = builder.AddFace(201);
            // On load the face type follows the node count: this face of 4 nodes reads back as
            // Quad4, and the 3-node face below reads back as Tri3.
            quad.NodeCount = 4;
            SetNodeIds(quad.NodeIds, 1, 2, 3, 4);
            IFaceDefinition tri = builder.AddFace(202);
            tri.NodeCount = 3;
            SetNodeIds(tri.NodeIds, 5, 6, 7);
            SetNodeIds(builder.AddStandardElement(1, ElementType.Hex8).NodeIds, 1, 2, 3, 4, 5, 6, 7, 8);
            SetNodeIds(builder.AddStandardElement(2, ElementType.Tet4).NodeIds, 5, 6, 7, 9);
            IPolygonDefinition polygon = builder.AddPolygon(3);
            polygon.NodeCount = 5;
            SetNodeIds(polygon.NodeIds, 1, 2, 10, 11, 12);
            IPolyhedronDefinition polyhedron = builder.AddPolyhedron(4);
            // Four triangles over nodes 9 to 12 close a four-faced polyhedron. Its element node
            // ids are the union 9, 10, 11, 12.
            foreach (int[] face in new[] { new[] { 9, 10, 11 }, new[] { 9, 10, 12 }, new[] { 9, 11, 12 }, new[] { 10, 11, 12 } })
            {
                IPolygonDefinition definition = polyhedron.AddFace();
                definition.NodeCount = 3;
                SetNodeIds(definition.NodeIds, face);
            }
            // One support is found by solver id and the other by entity type, so both lookups are
            // exercised.
            SetNodeIds(builder.GetSupportById("body.nodes").EntityIds, Enumerable.Range(1, 12).ToArray());
            SetNodeIds(builder.Supports.Single(s => s.Type == SupportEntityType.Element).EntityIds, 1, 2, 3, 4);
            builder.Save(file);
            return file;
        }

        [Fact]
        public void BuiltMixedMeshIsSavedAndLoadedWithEveryValue()
        {
            using IRomMesh mesh = MeshFactory.LoadMesh(BuildAndSaveMixedMesh());

            Assert.Equal(("mm", 3), (mesh.Unit, mesh.NodeDimension));
            Assert.Equal((12, 2, 2, 4), (mesh.NodeCount, mesh.EdgeCount, mesh.FaceCount, mesh.ElementCount));
            Assert.Equal(Enumerable.Range(1, 12), mesh.Nodes.Select(n => n.Id));
            Assert.Equal(new double[] { 7, 14, 21 }, mesh.GetNodeById(7).Coordinates);
            Assert.Equal(new[] { 2, 3 }, mesh.GetEdgeById(102).Nodes.Select(n => n.Id));
            Assert.Equal(101, mesh.Edges[0].Id);
            IFace tri = mesh.GetFaceById(202);
            Assert.Equal((ElementType.Tri3, 202), (tri.Type, mesh.Faces[1].Id));
            Assert.Equal(new[] { 5, 6, 7 }, tri.Nodes.Select(n => n.Id));
            Assert.Equal(ElementType.Quad4, mesh.Faces[0].Type);

            // Each tuple is (id, type, node count, face count). The Hex8 reports 6 faces, the
            // polygon counts as 1 face, and the polyhedron has the 4 faces added through AddFace.
            var expected = new[]
            {
                (1, ElementType.Hex8, 8, 6), (2, ElementType.Tet4, 4, 4),
                (3, ElementType.Polygon, 5, 1), (4, ElementType.Polyhedron, 4, 4),
            };
            Assert.Equal(expected, mesh.Elements.Select(e => (e.Id, e.Type, e.NodeCount, e.FaceCount)));
            Assert.Equal(new[] { 5, 6, 7, 9 }, mesh.GetElementById(2).NodeIds);
            Assert.Equal(new[] { 1, 2, 10, 11, 12 }, mesh.GetElementById(3).NodeIds);
            // The ids are sorted first because the test does not fix the order in which the
            // polyhedron's node ids come out of its faces.
            Assert.Equal(new[] { 9, 10, 11, 12 }, mesh.GetElementById(4).NodeIds.OrderBy(id => id));

            IRegion region = Assert.Single(mesh.AllRegions);
            Assert.Same(region, mesh.GetRegionById("body"));
            Assert.Equal(("body", "Body", 2), (region.SolverId, region.Caption, region.Supports.Count));
            Assert.Equal(Enumerable.Range(1, 12), region.GetSupportByType(SupportEntityType.Node).EntityIds);
            ISupport elements = mesh.GetSupportById("body.elements");
            Assert.Equal(SupportEntityType.Element, elements.Type);
            Assert.Equal(new[] { 1, 2, 3, 4 }, elements.EntityIds);
            Assert.Equal("body.elements", region.GetSupportById("body.elements").SolverId);
        }

        [Fact]
        public void AbsentIdsAndRegionsGiveNull()
        {
            using IRomMesh mesh = MeshFactory.LoadMesh(BuildAndSaveMixedMesh());

            // Every lookup on the loaded mesh returns null for an absent id instead of throwing.
            Assert.Null(mesh.GetNodeById(99));
            Assert.Null(mesh.GetEdgeById(99));
            Assert.Null(mesh.GetFaceById(99));
            Assert.Null(mesh.GetElementById(99));
            Assert.Null(mesh.GetRegionById("missing"));
            Assert.Null(mesh.GetSupportById("missing"));
            // The region only has node and element supports, so asking for the Face type gives
            // null.
            Assert.Null(mesh.AllRegions[0].GetSupportByType(SupportEntityType.Face));
        }

        [Fact]
        public void BuilderRefusesWhatItsConfigurationOrStateDoesNotAllow()
        {
            using (MeshDataCfg cfg = MixedMeshCfg())
            using (IMeshBuilder builder = MeshFactory.CreateNewMesh(cfg))
            {
                // Polygon is not a standard element type, so AddStandardElement rejects it with
                // InvalidEnumArgumentException.
                Assert.Throws<InvalidEnumArgumentException>(() => builder.AddStandardElement(1, ElementType.Polygon));
                builder.AddEdge(1);
                builder.AddEdge(2);
                // EdgeDataCfg.Count is 2, so a third edge is out of range.
                Assert.Throws<IndexOutOfRangeException>(() => builder.AddEdge(3));
                IPolygonDefinition polygon = builder.AddPolygon(5);
                polygon.NodeCount = 5;
                IFaceDefinition face = builder.AddFace(1);
                face.NodeCount = 4;
                IPolygonDefinition polyhedronFace = builder.AddPolyhedron(7).AddFace();
                polyhedronFace.NodeCount = 3;
                // A NodeCount too large for the connectivity table throws, and the checks below
                // show the earlier value is kept.
                Assert.Throws<IndexOutOfRangeException>(() => face.NodeCount = 20);
                Assert.Throws<IndexOutOfRangeException>(() => polygon.NodeCount = 20);
                Assert.Throws<IndexOutOfRangeException>(() => polyhedronFace.NodeCount = 20);
                Assert.Equal((4, 5, 3), (face.NodeCount, polygon.NodeCount, polyhedronFace.NodeCount));
                // PolygonDataCfg.Count is 1 and polygon 5 already uses it.
                Assert.Throws<IndexOutOfRangeException>(() => builder.AddPolygon(6));
            }

            using (var cfg = new MeshDataCfg())
            using (IMeshBuilder builder = MeshFactory.CreateNewMesh(cfg))
            {
                // A default configuration has no standard or user element data, which raises
                // InvalidOperationException. AddNode instead fails on range because no node count
                // was set.
                Assert.Throws<InvalidOperationException>(() => builder.AddStandardElement(1, ElementType.Hex8));
                Assert.Throws<InvalidOperationException>(() => builder.AddPolygon(1));
                Assert.Throws<IndexOutOfRangeException>(() => builder.AddNode(1));
            }

            using IRomMesh loaded = MeshFactory.LoadMesh(BuildAndSaveMixedMesh());
            // A loaded mesh can be cast to IMeshBuilder but refuses changes with
            // InvalidOperationException.
            Assert.Throws<InvalidOperationException>(() => ((IMeshBuilder)loaded).AddNode(13));
            // A missing mesh file gives FileNotFoundException here, while a missing configuration
            // file gives RomException.
            Assert.Throws<FileNotFoundException>(() => MeshFactory.LoadMesh(Path.Combine(Path.GetTempPath(), "missing.rommesh")));
        }
    }
}
