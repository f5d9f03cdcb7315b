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
            string file = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".meshcfg");
            using var cfg = new MeshDataCfg { Unit = "mm" };
            cfg.NodeDataCfg.Count = 8;
            cfg.NodeDataCfg.Dimension = 3;
            StdElementDataCfg std = cfg.ElementDataCfg.ConfigureStdElementData();
            std.Count = 1;
            std.ConnectivityTableSize = 8;
            PolygonDataCfg polygons = cfg.ElementDataCfg.ConfigureUserElementData().ConfigurePolygonData();
            polygons.Count = 2;
            polygons.ConnectivityTableSize = 9;
            RegionCfg region = cfg.AddRegion();
            region.SolverId = "body";
            region.Caption = "Body";
            SupportCfg nodes = region.AddSupport();
            nodes.SolverId = "body.nodes";
            nodes.EntitiesType = SupportEntityType.Node;
            nodes.EntityCount = 8;
            SupportCfg elements = region.AddSupport();
            elements.SolverId = "body.elements";
            elements.EntitiesType = SupportEntityType.Element;
            elements.EntityCount = 3;
            cfg.Check();
            cfg.Save(file);

            using var resumed = new MeshDataCfg();
            resumed.Resume(file);

            Assert.Equal("mm", resumed.Unit);
            Assert.Equal(MeshState.RawData, resumed.MeshState);
            Assert.Equal(8u, resumed.NodeDataCfg.Count);
            Assert.Equal(24u, resumed.NodeDataCfg.CoordinateTableSize);
            Assert.True(resumed.ElementDataCfg.TryGetStdElementDataCfg(out StdElementDataCfg resumedStd));
            Assert.Equal((1u, 8u), (resumedStd.Count, resumedStd.ConnectivityTableSize));
            Assert.True(resumed.ElementDataCfg.TryGetUserElementDataCfg(out UserElementDataCfg user));
            Assert.True(user.TryGetPolygonDataCfg(out PolygonDataCfg resumedPolygons));
            Assert.False(user.TryGetPolyhedronDataCfg(out _));
            Assert.Equal((2u, 9u), (resumedPolygons.Count, resumedPolygons.ConnectivityTableSize));
            RegionCfg resumedRegion = Assert.Single(resumed.RegionCfgs);
            Assert.Equal(("body", "Body"), (resumedRegion.SolverId, resumedRegion.Caption));
            Assert.Equal(new[] { "body.nodes", "body.elements" }, resumed.SupportCfgs.Select(s => s.SolverId));
            SupportCfg resumedElements = resumed.GetSupportCfg("body.elements");
            Assert.Equal((SupportEntityType.Element, 3u), (resumedElements.EntitiesType, resumedElements.EntityCount));
            Assert.Equal(cfg.GetHash(), resumed.GetHash());
            resumed.Unit = "m";
            Assert.NotEqual(cfg.GetHash(), resumed.GetHash());
        }

        [Fact]
        public void CheckRaisesTheNativeErrorsAsRomException()
        {
            using var cfg = new MeshDataCfg();
            cfg.NodeDataCfg.Dimension = 0;
            Assert.Contains("dimension", Assert.Throws<RomException>(() => cfg.Check()).Message);

            cfg.NodeDataCfg.Dimension = 2;
            cfg.AddRegion().AddSupport();
            Assert.Contains("solver id", Assert.Throws<RomException>(() => cfg.Check()).Message);
            Assert.Throws<RomException>(() => cfg.GetSupportCfg("missing"));
            Assert.Throws<RomException>(() => cfg.Resume(Path.Combine(Path.GetTempPath(), "missing.meshcfg")));
        }

        [Fact]
        public void AskingTwiceForAConfigurationGivesTheSameObject()
        {
            using var cfg = new MeshDataCfg();
            Assert.False(cfg.ElementDataCfg.TryGetStdElementDataCfg(out StdElementDataCfg none));
            Assert.Null(none);

            Assert.Same(cfg.NodeDataCfg, cfg.NodeDataCfg);
            Assert.Same(cfg.ElementDataCfg.ConfigureStdElementData(), cfg.ElementDataCfg.ConfigureStdElementData());
            UserElementDataCfg user = cfg.ElementDataCfg.ConfigureUserElementData();
            Assert.Same(user.ConfigurePolyhedronData(), user.ConfigurePolyhedronData());
            RegionCfg region = cfg.AddRegion();
            Assert.Same(region, cfg.RegionCfgs[0]);
            Assert.Equal(0, cfg.RegionCfgs.IndexOf(region));
        }
    }
}
