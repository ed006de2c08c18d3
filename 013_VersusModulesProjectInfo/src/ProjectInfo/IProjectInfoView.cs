/*
 * Project view contract: holds a view model, raises edit requests, tracks activation.
 */
using System;
using Microsoft.Practices.Composite;

namespace Versus.Modules.ProjectInfo.ProjectInfo
{
    public interface IProjectInfoView : IActiveAware
    {
        ProjectViewModel ViewModel { get; set; }

        event EventHandler EditProject;
    }
}
