/*
 * Presents the pieces of a loaded plugin to the shell's UI. The constructor turns each core entry
 * of the PluginEnvelope into a PluginShellViewModelItem. The entry's key is an Alternative, and
 * the item also gets that core's model, its UI and a color asked from the GUI service. The list is
 * built once, so Cores returns the same fixed list afterwards. CommonUI reads the envelope on
 * every get and gives null when the envelope has no common part.
 */
using System.Collections.Generic;
using Versus.Extensibility;
using Versus.Infrastructure.Models;
using Versus.Infrastructure.Services;
using System.Linq;

namespace VersusApp.Plugin
{
    /**
     * VersusCostPluginShell interacts with the users and the plugin lib.
     * This class holds the UI model of this interaction.
     **/

    public class PluginShellViewModel
    {
        public IEnumerable<PluginShellViewModelItem> Cores
        {
            get
            {
                return _items;
            }
        }
        
        public VersusCostPluginUI CommonUI
        {
            get
            {
                return _envelope.Common == null ? null : _envelope.Common.UI;
            }
        }

        private PluginEnvelope _envelope;
        private List<PluginShellViewModelItem> _items;

        public PluginShellViewModel(PluginEnvelope envelope, IGraphicalUserInterfaceService guiService)
        {
            _envelope = envelope;
            _items = _envelope.Cores.Select(core => new PluginShellViewModelItem(
                    core.Key,
                    core.Value.Model,
                    core.Value.UI,
                    guiService.GetAlternativeColor(core.Key)
                    )
                ).ToList();
        }
    }
}
