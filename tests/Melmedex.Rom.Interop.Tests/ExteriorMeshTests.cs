/*
 * Builds a small mesh of two eight-node hexahedra and saves it, with or without its exterior mesh,
 * then loads it back. The loaded mesh and its regions are checked. Per region, the exterior mesh
 * must hold only faces on the region's outer boundary, each face a Quad4 element numbered from 1
 * and tied to its source hexahedron. The shared face must count as exterior for a one-element
 * region but not for the whole mesh.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Melmedex.Rom.Interop.Configuration;
using Melmedex.Rom.Interop.Interfaces.Mesh;
using Melmedex.Rom.Interop.Mesh;
using Xunit;

namespace Melmedex.Rom.Interop.Tests
{
    public class ExteriorMeshTests
    {
        /// <summary>
        /// Node ids of each hexahedron: its bottom face, then its top face. The two share nodes 2,
        /// 5, 8 and 11, which form the plane x = 1.
        /// </summary>
        private static readonly int[][] Hexahedra = { new[] { 1, 2, 5, 4, 7, 8, 11, 10 }, new[] { 2, 3, 6, 5, 8, 9, 12, 11 } };

        /// <summary>Two Hex8 sharing one face, in regions "solid" (both), "left" (1) and "right" (2).</summary>
        private static string SaveTwoHexahedra(bool buildExteriorMesh)
        {
            // A GUID file name keeps each saved mesh apart.
            string file = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".rommesh");
            using var cfg = new MeshDataCfg { Unit = "m" };
            cfg.NodeDataCfg.Count = 12;
            StdElementDataCfg std = cfg.ElementDataCfg.ConfigureStdElementData();
            std.Count = 2;
            // 16 entries is 2 elements times 8 nodes each.
            std.ConnectivityTableSize = 16;
            var regions = new[] { ("solid", new[] { 1, 2 }), ("left", new[] { 1 }), ("right", new[] { 2 }) };
            foreach ((string id, int[] elements) in regions)
            {
                RegionCfg region = cfg.AddRegion();
                region.SolverId = id;
                SupportCfg support = region.AddSupport();
                support.SolverId = id + ".elements";
                support.EntitiesType = SupportEntityType.Element;
                // The entity count is fixed here, and the EntityIds slots are filled later by
                // position.
                support.EntityCount = (uint)elements.Length;
            }

            using IMeshBuilder builder = MeshFactory.CreateNewMesh(cfg);
            for (int id = 1; id <= 12; id++)
            {
                // Nodes form a 3×2×2 grid: x = (id-1)%3, y = (id-1)/3%2, z = (id-1)/6. For
                // example, id 12 gives 11 → (2, 1, 1).
                IList<double> xyz = builder.AddNode(id).Coordinates;
                (xyz[0], xyz[1], xyz[2]) = ((id - 1) % 3, (id - 1) / 3 % 2, (id - 1) / 6);
            }
            for (int e = 0; e < 2; e++)
            {
                IList<int> nodeIds = builder.AddStandardElement(e + 1, ElementType.Hex8).NodeIds;
                for (int i = 0; i < 8; i++)
                {
                    nodeIds[i] = Hexahedra[e][i];
                }
            }
            foreach ((string id, int[] elements) in regions)
            {
                for (int i = 0; i < elements.Length; i++)
                {
                    // Region "solid" gets elements 1 and 2, "left" gets 1 and "right" gets 2.
                    builder.GetSupportById(id + ".elements").EntityIds[i] = elements[i];
                }
            }
            if (buildExteriorMesh)
            {
                builder.BuildExteriorMesh();
            }
            builder.Save(file);
            return file;
        }

        private static void AssertSkinOf(IExteriorMesh skin, int faceCount, int nodeCount)
        {
            // Each exterior face is also an element, so the face and element counts must match.
            Assert.Equal((faceCount, faceCount, nodeCount), (skin.FaceCount, skin.ElementCount, skin.NodeCount));
            Assert.All(skin.Elements, element => Assert.Equal(ElementType.Quad4, element.Type));
            Assert.Equal(Enumerable.Range(1, faceCount), skin.Faces.Select(f => f.Id));
            Assert.Equal(Enumerable.Range(1, faceCount), skin.Elements.Select(e => e.Id));
            for (int i = 0; i < faceCount; i++)
            {
                // FaceToElementId is 1-based; each face's nodes must all belong to its source
                // hexahedron.
                int[] source = Hexahedra[skin.FaceToElementId[i] - 1];
                Assert.Subset(source.ToHashSet(), skin.Faces[i].Nodes.Select(n => n.Id).ToHashSet());
            }
        }

        [Fact]
        public void ExteriorMeshIsBuiltSavedAndLoaded()
        {
            using IRomMesh mesh = MeshFactory.LoadMesh(SaveTwoHexahedra(true));

            Assert.True(mesh.HasExteriorMesh);
            IExteriorMesh skin = mesh.GetExteriorMesh();
            // 2 × 6 faces minus the 2 sides of the shared face leave 10; every one of the 12 nodes
            // lies on the outside.
            AssertSkinOf(skin, 10, 12);
            // Each hexahedron contributes 5 of the 10 faces.
            Assert.Equal(new[] { 5, 5 }, skin.FaceToElementId.GroupBy(id => id).Select(g => g.Count()));
            Assert.Equal(new double[] { 2, 1, 1 }, skin.GetNodeById(12).Coordinates);

            IRegion solid = mesh.GetRegionById("solid");
            Assert.Equal((2, 12), (solid.ElementCount, solid.NodeCount));
            Assert.Equal(new[] { 1, 2 }, solid.Elements.Select(e => e.Id));
            AssertSkinOf(solid.ExteriorMesh, 10, 12);
            // Same, not Equal: the region reached back through the exterior mesh is the same
            // wrapper instance.
            Assert.Same(solid, solid.ExteriorMesh.WholeRegion);
        }

        [Fact]
        public void FacesAreCountedWithinEachRegion()
        {
            using IRomMesh mesh = MeshFactory.LoadMesh(SaveTwoHexahedra(true));

            foreach (string id in new[] { "left", "right" })
            {
                IRegion region = mesh.GetRegionById(id);
                // A single hexahedron has 8 nodes and 6 faces, all exterior within its region.
                Assert.Equal((1, 8), (region.ElementCount, region.NodeCount));
                AssertSkinOf(region.ExteriorMesh, 6, 8);
                Assert.Contains(region.ExteriorMesh.Faces, f => f.Nodes.Select(n => n.Id).OrderBy(n => n).SequenceEqual(new[] { 2, 5, 8, 11 }));
            }
            // In the whole mesh, the shared face lies inside and is left out.
            Assert.DoesNotContain(mesh.GetExteriorMesh().Faces, f => f.Nodes.Select(n => n.Id).OrderBy(n => n).SequenceEqual(new[] { 2, 5, 8, 11 }));
        }

        [Fact]
        public void MeshSavedWithoutBuildingHasNoExteriorMesh()
        {
            using IRomMesh mesh = MeshFactory.LoadMesh(SaveTwoHexahedra(false));

            // Without BuildExteriorMesh before Save, neither the mesh nor its regions have an
            // exterior mesh.
            Assert.False(mesh.HasExteriorMesh);
            Assert.Null(mesh.GetExteriorMesh());
            Assert.Null(mesh.GetRegionById("solid").ExteriorMesh);
        }
    }
}
