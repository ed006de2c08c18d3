/*
 * Captures a plugin's models as XML so they can be rebuilt later. Constructing from a
 * PluginEnvelope immediately asks the optional common model and each alternative's core model for
 * its state, while the internal constructor takes states already in hand. Load creates a new
 * computer from the descriptor and rebuilds models from the stored XML, depending on whether that
 * computer is standard or advanced, and it can also create their UIs. The per-alternative states
 * are kept as an ordered list of pairs that can be queried and pruned by alternative.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using Versus.Extensibility;

namespace Versus.Infrastructure.Models
{
    public class PluginSnapshot
    {
        #region Public Enumerations

        /// <summary>
        /// UsePluginDefaults and Deserialized share PopulateModelAndUI's value, so Load treats all
        /// three the same. Only PopulateModel skips UI creation.
        /// </summary>
        public enum LoadOptions
        {
            PopulateModel,
            PopulateModelAndUI,
            UsePluginDefaults = PopulateModelAndUI,
            Deserialized = PopulateModelAndUI
        }

        #endregion

        #region Internal Properties

        internal XElement CommonSaveState
        {
            get { return _commonSaveState; }
        }

        /// <summary>
        /// Exposes the live list typed as a sequence, with entries kept in the order they were
        /// saved or added.
        /// </summary>
        internal IEnumerable<KeyValuePair<Alternative, XElement>> CoreSaveStates
        {
            get { return _coreSaveStates; }
        }

        #endregion

        #region Internal Methods

        /// <summary>
        /// Appends without checking for an existing entry for the same alternative.
        /// </summary>
        internal void AddCoreSaveState(Alternative alternative, XElement state)
        {
            _coreSaveStates.Add(new KeyValuePair<Alternative, XElement>(alternative, state));
        }

        #endregion

        #region Public Properties

        public IVersusCostPluginDescriptor PluginDescriptor { get; private set; }

        #endregion

        #region PluginInstance Constructors

        internal PluginSnapshot(IVersusCostPluginDescriptor descriptor, XElement commonSaveState, IEnumerable<KeyValuePair<Alternative, XElement>> coreSaveStates)
        {
            this.PluginDescriptor = descriptor;

            _commonSaveState = commonSaveState;
            // Copies the sequence into a private list, so later additions and removals do not
            // change the caller's collection.
            _coreSaveStates = new List<KeyValuePair<Alternative, XElement>>(coreSaveStates);
        }

        public PluginSnapshot(PluginEnvelope envelope)
        {
            this.PluginDescriptor = envelope.PluginDescriptor;

            _commonSaveState = null;
            _coreSaveStates = new List<KeyValuePair<Alternative, XElement>>();

            // State is captured at construction time, so changes made to the envelope's models
            // afterwards are not reflected in this snapshot.
            SaveState(envelope);
        }

        #endregion

        #region PluginInstance Methods

        private void SaveState(PluginEnvelope envelope)
        {
            //save the state of the common xml
            if (envelope.Common != null)
            {
                _commonSaveState = envelope.Common.Model.SaveState();
            }

            foreach (var pair in envelope.Cores)
            {
                var alt = pair.Key;
                var model = pair.Value.Model;
                var state = model.SaveState();

                _coreSaveStates.Add(new KeyValuePair<Alternative, XElement>(alt, state));
            }
        }

        public void Load(LoadOptions loadOptions, out PluginEnvelope envelope, out IVersusCostPluginComputer computer)
        {
            // Each call builds a fresh envelope and computer, so repeated loads give independent
            // models built from the same XML.
            envelope = new PluginEnvelope(this.PluginDescriptor);

            computer = this.PluginDescriptor.CreateComputer();

            // A computer that is neither standard nor advanced leaves the returned envelope
            // without any models.
            if (computer is IVersusStandardCostPluginComputer)
            {
                var standardComputer = computer as IVersusStandardCostPluginComputer;

                foreach (var pair in _coreSaveStates)
                {
                    var alt = pair.Key;
                    var coreState = pair.Value;

                    // Standard computers have no common model, so each alternative gets its own
                    // model, restored from its XML.
                    var coreModel = standardComputer.CreateModel();
                    coreModel.LoadState(coreState);

                    VersusCostPluginUI coreUI = null;

                    if (loadOptions == LoadOptions.PopulateModelAndUI)
                    {
                        coreUI = this.PluginDescriptor.CreateUI(coreModel);
                    }

                    envelope.Add(alt, coreModel, coreUI);
                }
            }
            else if (computer is IVersusAdvancedCostPluginComputer)
            {
                var advancedComputer = computer as IVersusAdvancedCostPluginComputer;

                var commonModel = advancedComputer.CreateCommonModel();
                // This receives whatever SaveState captured, which is null if the source envelope
                // had no common part.
                commonModel.LoadState(_commonSaveState);

                VersusCostPluginUI commonUI = null;
                if (loadOptions == LoadOptions.PopulateModelAndUI)
                {
                    commonUI = this.PluginDescriptor.CreateUI(commonModel);
                }
                envelope.Common = new PluginLump<IVersusCostPluginCommonModel>(commonModel, commonUI);

                // Core models for an advanced computer come from CreateAlternativeSpecificModel
                // and are otherwise restored exactly like the standard case.
                foreach (var pair in _coreSaveStates)
                {
                    var alt = pair.Key;

                    var coreState = pair.Value;

                    var coreModel = advancedComputer.CreateAlternativeSpecificModel();
                    coreModel.LoadState(coreState);

                    VersusCostPluginUI coreUI = null;
                    if (loadOptions == LoadOptions.PopulateModelAndUI)
                    {
                        coreUI = this.PluginDescriptor.CreateUI(coreModel);
                    }

                    envelope.Add(alt, coreModel, coreUI);
                }
            }
        }

        public PluginEnvelope Load(LoadOptions loadOptions)
        {
            PluginEnvelope envelope;
            IVersusCostPluginComputer computer;

            // A convenience overload that discards the created computer.
            this.Load(loadOptions, out envelope, out computer);

            return envelope;
        }

        #endregion

        #region Private Fields

        private XElement _commonSaveState;
        private List<KeyValuePair<Alternative, XElement>> _coreSaveStates;

        #endregion

        public bool HasSaveStateForAlternative(Alternative alternative)
        {
            // Keys are matched with the == operator.
            return _coreSaveStates.Any(x => x.Key == alternative);
        }

        public void RemoveSaveStateForAlternative(Alternative alternative)
        {
            // The query is deferred, so Any and Single each enumerate the list again.
            var saveState = _coreSaveStates.Where(x => x.Key == alternative);
            
            if (!saveState.Any())
            {
                return;
            }

            // Single throws InvalidOperationException when more than one pair exists for the
            // alternative, which repeated AddCoreSaveState calls can produce. With exactly one
            // match, that pair is removed.
            var save = saveState.Single();
            _coreSaveStates.Remove(save);
        }
    }
}
