/*
 * Tests the mesh configuration object by itself, without building a mesh. A mixed configuration
 * from MeshTests.MixedMeshCfg is checked, saved to a temp file and resumed into a fresh object,
 * and every value and the hash must match. Native check failures must come back as RomException
 * with a readable message. Lookups of a missing support or file throw instead of returning null.
 * Sub-configurations are get-or-create, so asking twice returns the same instance.
 */
using System;
using System.IO;
using System.Linq;
using Melmedex.Rom.Interop.Configuration;
using Melmedex.Rom.Interop.Exceptions;
using Xunit;

namespace Melmedex.Rom.Interop.Tests
{
    public class MeshConfigurationTests
    {
        [Fact]
        public void ConfigurationIsCheckedSavedAndResumedWithEveryValue()
        {
            // A GUID file name keeps runs from sharing a file; the file is left in the temp folder
            // afterwards.
            string file = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".meshcfg");
            using MeshDataCfg cfg = MeshTests.MixedMeshCfg();
            cfg.Check();
            cfg.Save(file);

            using var resumed = new MeshDataCfg();
            resumed.Resume(file);

            Assert.Equal("mm", resumed.Unit);
            Assert.Equal(MeshState.RawData, resumed.MeshState);
            Assert.Equal(12u, resumed.NodeDataCfg.Count);
            // MixedMeshCfg never sets the table size; 36 follows from 12 nodes times dimension 3.
            Assert.Equal(36u, resumed.NodeDataCfg.CoordinateTableSize);
            Assert.True(resumed.ElementDataCfg.TryGetStdElementDataCfg(out StdElementDataCfg resumedStd));
            Assert.Equal((2u, 12u), (resumedStd.Count, resumedStd.ConnectivityTableSize));
            Assert.True(resumed.ElementDataCfg.TryGetUserElementDataCfg(out UserElementDataCfg user));
            Assert.True(user.TryGetPolygonDataCfg(out PolygonDataCfg resumedPolygons));
            Assert.True(user.TryGetPolyhedronDataCfg(out PolyhedronDataCfg resumedPolyhedra));
            Assert.Equal((1u, 17u), (resumedPolyhedra.Count, resumedPolyhedra.ConnectivityTableSize));
            Assert.Equal((1u, 6u), (resumedPolygons.Count, resumedPolygons.ConnectivityTableSize));
            RegionCfg resumedRegion = Assert.Single(resumed.RegionCfgs);
            Assert.Equal(("body", "Body"), (resumedRegion.SolverId, resumedRegion.Caption));
            Assert.Equal(new[] { "body.nodes", "body.elements" }, resumed.SupportCfgs.Select(s => s.SolverId));
            SupportCfg resumedElements = resumed.GetSupportCfg("body.elements");
            Assert.Equal((SupportEntityType.Element, 4u), (resumedElements.EntitiesType, resumedElements.EntityCount));
            // The two hashes match after the round trip, but changing only the unit makes them
            // differ, so the unit is part of the hash.
            Assert.Equal(cfg.GetHash(), resumed.GetHash());
            resumed.Unit = "m";
            Assert.NotEqual(cfg.GetHash(), resumed.GetHash());
        }

        [Fact]
        public void CheckRaisesTheNativeErrorsAsRomException()
        {
            using var cfg = new MeshDataCfg();
            // A dimension of 0 is enough to fail Check, and the native message has to mention the
            // dimension.
            cfg.NodeDataCfg.Dimension = 0;
            Assert.Contains("dimension", Assert.Throws<RomException>(() => cfg.Check()).Message);

            cfg.NodeDataCfg.Dimension = 2;
            // Once the dimension is fixed, Check moves on and fails on the support that has no
            // solver id.
            cfg.AddRegion().AddSupport();
            Assert.Contains("solver id", Assert.Throws<RomException>(() => cfg.Check()).Message);
            // A missing support id throws here, whereas IRomMesh.GetSupportById returns null.
            Assert.Throws<RomException>(() => cfg.GetSupportCfg("missing"));
            Assert.Throws<RomException>(() => cfg.Resume(Path.Combine(Path.GetTempPath(), "missing.meshcfg")));
        }

        [Fact]
        public void AskingTwiceForAConfigurationGivesTheSameObject()
        {
            using var cfg = new MeshDataCfg();
            // Before ConfigureStdElementData is called, TryGet returns false and sets its out
            // value to null.
            Assert.False(cfg.ElementDataCfg.TryGetStdElementDataCfg(out StdElementDataCfg none));
            Assert.Null(none);

            Assert.Same(cfg.NodeDataCfg, cfg.NodeDataCfg);
            // The Configure methods create the sub-configuration on the first call and return that
            // same object afterwards.
            Assert.Same(cfg.ElementDataCfg.ConfigureStdElementData(), cfg.ElementDataCfg.ConfigureStdElementData());
            UserElementDataCfg user = cfg.ElementDataCfg.ConfigureUserElementData();
            Assert.Same(user.ConfigurePolyhedronData(), user.ConfigurePolyhedronData());
            RegionCfg region = cfg.AddRegion();
            Assert.Same(region, cfg.RegionCfgs[0]);
            Assert.Equal(0, cfg.RegionCfgs.IndexOf(region));
        }
    }
}
