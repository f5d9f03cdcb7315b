/*
 * Tests the project API against the text project written by SampleProject. One test checks that
 * loading fills the fields, components, supports and parameters. The others evaluate fields
 * through the project's single shared evaluable point into IEvaluationData buffers, and check the
 * expected values against the linear model: a base value plus one coefficient times load plus
 * another times temperature. They also check the computed scalar results and the errors raised for
 * unknown components, supports and foreign interface implementations.
 */
using System;
using System.IO;
using System.Linq;
using Melmedex.Rom.Interop.Configuration;
using Melmedex.Rom.Interop.Exceptions;
using Melmedex.Rom.Interop.Interfaces.Project;
using Melmedex.Rom.Interop.Project;
using Xunit;

namespace Melmedex.Rom.Interop.Tests
{
    public class ProjectTests
    {
        [Fact]
        public void ProjectIsLoadedWithItsFieldsSupportsAndParameters()
        {
            // Each call writes the sample project into a new folder and returns the project file
            // path.
            string file = SampleProject.Write();
            using IProject project = ProjectFactory.LoadProject(file);

            Assert.Equal(file, project.ProjectFilePath);
            // The mesh path comes back exactly as written in the project file and is not resolved
            // against the project folder.
            Assert.Equal("beam.rommesh", project.MeshFilePath);
            Assert.Equal(new[] { "nodes", "cells" }, project.SupportIds);
            IField disp = project.Fields[0];
            Assert.Equal(("disp", "Displacement", "Length", "mm"), (disp.SolverId, disp.Caption, disp.Quantity, disp.Unit));
            Assert.Equal(new[] { ("ux", "X"), ("uy", "Y") }, disp.Components.Select(c => (c.SolverId, c.Caption)));
            // The second field, temp, is defined on both supports, unlike disp, which is only on
            // nodes.
            Assert.Equal(new[] { "nodes", "cells" }, project.Fields[1].SupportIds);
            Assert.Equal(SupportEntityType.Element, project.GetSupportData("cells").Type);
            Assert.Equal(new[] { 10, 20 }, project.GetSupportData("cells").EntityIds);

            var space = (ParametricSpace)project.ParametricSpace;
            IParameter load = space[0];
            Assert.Equal(("load", "Load", "Force", "N"), (load.SolverId, load.Caption, load.Quantity, load.Unit));
            // The default value of 12 lies above the maximum of 10, so the value used for
            // evaluation is clamped to 10.
            Assert.Equal((0.0, 10.0, 12.0, 10.0), (load.MinValue, load.MaxValue, load.DefaultValue, load.DefaultEvaluableValue));
            load.Disable();
            Assert.True(load.IsDisabled && !load.IsEnabled);
            load.WorkbenchId = "P1";
            // Indexing the space returns the same parameter object, so the workbench id set
            // through load shows up here.
            Assert.Equal("P1", space[0].WorkbenchId);
            Assert.True(space.TryGetParameter("temperature", out Parameter temperature));
            Assert.Equal(1, space.IndexOf(temperature));
            Assert.False(space.TryGetParameter("missing", out _));
            Assert.True(temperature.Configuration.ValueBelongsToParameterDomain(5));
            // The temperature range is -5 to 5, so 5 is inside it and 5.5 is not.
            Assert.False(temperature.Configuration.ValueBelongsToParameterDomain(5.5));

            using IProject empty = ProjectFactory.CreateNewProject();
            Assert.Empty(empty.Fields);
            Assert.Empty(empty.ParametricSpace);
            using var again = (Project.Project)ProjectFactory.LoadProject(file);
            // Equals compares projects by content: two loads of the same file are equal, and an
            // empty project is not.
            Assert.True(again.Equals((Project.Project)project));
            Assert.False(again.Equals((Project.Project)empty));
        }

        [Fact]
        public void FieldsAreEvaluatedByTheModelAtTwoPoints()
        {
            using IProject project = ProjectFactory.LoadProject(SampleProject.Write());
            // The evaluable point belongs to the parametric space, so values set on it stay in
            // place for later evaluations.
            IEvaluablePoint point = project.ParametricSpace.EvaluablePoint;
            IField disp = project.Fields[0];
            IEvaluationData data = project.GetEvaluationData("nodes");

            point.SetValue("load", 3);
            // temperature is unset and takes its default of 2. With load 3 the ux rows give
            // 1+2·3=7, then 0+3+2=5, then 3+0=3.
            disp.Evaluate(point, "ux", data);
            Assert.Equal(new double[] { 7, 5, 3 }, data.Values);
            Assert.Equal(("nodes", 3u), (data.SupportId, data.ResultSize));
            Assert.Equal(SupportEntityType.Node, ((EvaluationData)data).SupportConfiguration.EntitiesType);
            // The flags are combined bitwise, and these values give min 3, max 7 and average 5.
            data.ComputeScalarValues(ScalarProcessingFlag.RomScalarMin | ScalarProcessingFlag.RomScalarMax | ScalarProcessingFlag.RomScalarAverage);
            Assert.Equal((3.0, 7.0, 5.0), (data.GetScalarValue(ScalarProcessingFlag.RomScalarMin),
                data.GetScalarValue(ScalarProcessingFlag.RomScalarMax), data.GetScalarValue(ScalarProcessingFlag.RomScalarAverage)));

            point.SetValue("load", 1);
            point.SetValue("temperature", -1);
            // At load 1 and temperature -1, ux is (3, 0, 3) and uy is (4, -1, 0). The magnitude
            // sqrt(ux²+uy²) is then 5, 1 and 3.
            disp.EvaluateMagnitude(point, data);
            Assert.Equal(new double[] { 5, 1, 3 }, data.GetResultCopy());
            // After an evaluation, both Stash and TryClearMemory report success.
            Assert.True(disp.Stash());
            Assert.True(disp.TryClearMemory());
        }

        [Fact]
        public void EvaluationRulesAndErrors()
        {
            using IProject project = ProjectFactory.LoadProject(SampleProject.Write());
            IEvaluablePoint point = project.ParametricSpace.EvaluablePoint;
            IField disp = project.Fields[0];
            IEvaluationData nodes = project.GetEvaluationData("nodes");

            // Without values the point takes the default evaluable values: load 12 clamped to 10, temperature 2.
            Assert.False(point.HasValue("load"));
            // With load clamped to 10 and temperature at 2, the values are 1+2·10=21, 0+10+2=12
            // and 3.
            disp.Evaluate(point, "ux", nodes);
            Assert.Equal(new double[] { 21, 12, 3 }, nodes.Values);
            // Evaluation used the defaults, yet GetValue still throws for an unset parameter, and
            // TryGetValue returns false and sets its out value to 0.
            Assert.Throws<RomException>(() => point.GetValue("load"));
            Assert.False(point.TryGetValue("load", out double none));
            Assert.Equal(0, none);
            // A scalar value can be read only after its flag was computed. Computing Max does not
            // give Min, and ClearScalarValues drops what was computed.
            Assert.Throws<RomException>(() => nodes.GetScalarValue(ScalarProcessingFlag.RomScalarMax));
            nodes.ComputeScalarValues(ScalarProcessingFlag.RomScalarMax);
            Assert.Throws<RomException>(() => nodes.GetScalarValue(ScalarProcessingFlag.RomScalarMin));
            nodes.ClearScalarValues();
            Assert.Throws<RomException>(() => nodes.GetScalarValue(ScalarProcessingFlag.RomScalarMax));

            Assert.Contains("component", Assert.Throws<RomException>(() => disp.Evaluate(point, "t", nodes)).Message);
            // disp is only defined on the nodes support, so evaluating it into a cells buffer
            // fails.
            Assert.Contains("support", Assert.Throws<RomException>(() => disp.Evaluate(point, "ux", project.GetEvaluationData("cells"))).Message);
            Assert.Throws<RomException>(() => project.GetEvaluationData("missing"));

            // Only the library's own point and data types are accepted; other implementations of
            // the interfaces get ArgumentException.
            Assert.Throws<ArgumentException>(() => disp.Evaluate(new OtherPoint(), "ux", nodes));
            Assert.Throws<ArgumentException>(() => disp.EvaluateMagnitude(point, new OtherData()));
            Assert.Throws<RomException>(() => ProjectFactory.LoadProject(Path.Combine(Path.GetTempPath(), "missing.romproject")));
        }

        /// <summary>
        /// Implements the interface without the library's own type. TryGetValue sets its out value
        /// to 0 and returns false.
        /// </summary>
        private sealed class OtherPoint : IEvaluablePoint
        {
            public double GetValue(string parameterId) => 0;
            public bool TryGetValue(string parameterId, out double value) => (value = 0) == 1;
            public void SetValue(string parameterId, double value) { }
            public bool HasValue(string parameterId) => false;
        }

        private sealed class OtherData : IEvaluationData
        {
            public void ClearScalarValues() { }
            public void ComputeScalarValues(ScalarProcessingFlag scalarValues) { }
            public double GetScalarValue(ScalarProcessingFlag scalarValue) => 0;
            public uint ResultSize => 0;
            public string SupportId => null;
            public System.Collections.Generic.IReadOnlyList<double> Values => null;
            public System.Collections.Generic.IList<double> GetResultCopy() => null;
        }
    }
}
