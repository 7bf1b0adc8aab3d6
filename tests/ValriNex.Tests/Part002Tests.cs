/*
 * Checks that Parameter keeps the project it is given and ignores a null installation, keeping its
 * default. After Limit, a request for Normal becomes ReadOnly. PropertyChanged fires only when a
 * value actually changes.
 */
using System;
using System.Collections.Generic;
using ValriNex.Models;
using Xunit;

namespace ValriNex.Tests
{
    /// <summary>
    /// Part 002 job: the program's state container.
    /// </summary>
    public class Part002Tests
    {
        [Fact]
        public void Parameter_HoldsState_RaisesChanges_MasterModeNeverBackToNormal()
        {
            var parameter = new Parameter();
            var changed = new List<string>();
            // Records property names in the order the events fire, so the final assertion also
            // checks the order.
            parameter.PropertyChanged += (s, e) => changed.Add(e.PropertyName);

            var project = new Project(DateTime.Today, "user") { ProjectName = "Smith house" };
            parameter.CurrentProject = project;
            // Null is dropped: CurrentInstallation stays at CearlingIntegrate and no event is
            // recorded.
            parameter.CurrentInstallation = null;

            parameter.MasterMode = MasterMode.Limit;
            parameter.MasterMode = MasterMode.Normal;
            Assert.Equal(MasterMode.ReadOnly, parameter.MasterMode);
            // MasterMode is already ReadOnly, so this set changes nothing and adds no third
            // MasterMode entry.
            parameter.MasterMode = MasterMode.Normal;
            Assert.Equal(MasterMode.ReadOnly, parameter.MasterMode);

            Assert.Same(project, parameter.CurrentProject);
            Assert.Equal(InstallationType.CearlingIntegrate, parameter.CurrentInstallation);
            Assert.Equal(new[] { "CurrentProject", "MasterMode", "MasterMode" }, changed);
        }
    }
}
