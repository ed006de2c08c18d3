/*
 * Describes the FDV cost plugin to the host. It supplies a fixed identifier, display name,
 * description, vendor and the classification Guids it can price. It also provides factories for
 * the computer and the UI. Because it is exported through MEF, the host can find it, read this
 * metadata and then call the factories.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using Versus.Extensibility;

namespace Versus.Plugins.FdvPlugin
{
    /// <summary>
    /// Exporting under the interface type lets a MEF container that imports
    /// IVersusCostPluginDescriptor discover this class without referencing it directly.
    /// </summary>
    [Export(typeof(IVersusCostPluginDescriptor))]
    public class FdvPluginDescriptor : IVersusCostPluginDescriptor
    {
        /// <summary>
        /// Filled once in the constructor with the fourteen classification ids below and not
        /// changed afterwards.
        /// </summary>
        private List<Guid> _supportedClassifications;

        public FdvPluginDescriptor()
        {
            _supportedClassifications = new List<Guid>();
            _supportedClassifications.AddRange(
                new[]
                    {
                        ClassificationHelper.N21_Skatter_og_avgifter,
                        ClassificationHelper.N22_Forsikringer,
                        ClassificationHelper.N23_Eiendomsledelse_og_administrasjon,
                        ClassificationHelper.N31_Drift,
                        ClassificationHelper.N32_Vedlikehold,
                        ClassificationHelper.N33_Reparasjon_av_skader,
                        ClassificationHelper.N41_Utskifting,
                        ClassificationHelper.N51_Energi,
                        ClassificationHelper.N52_Vann_og_avløp,
                        ClassificationHelper.N53_Renovasjon,
                        ClassificationHelper.N61_Regelmessig_renhold,
                        ClassificationHelper.N62_Periodisk_renhold,
                        ClassificationHelper.N63_Ekstraordinært_renhold,
                        ClassificationHelper.N64_Rengjøringsrelaterte_oppgaver
                    }
            );
        }

        public Guid Guid
        {
            // Built from constant components on each read, so every call and every instance yields
            // an equal identifier.
            get { return new Guid(0xFD758C77, 0x779F, 0x43D2, 0xA5, 0x67, 0x1C, 0x14, 0x67, 0x47, 0x85, 0x38); }
        }

        public string Name
        {
            get { return "FDV-nøkkelen"; }
        }

        public string Description
        {
            get { return "Henter kostnader for forvaltning, drift og vedlikehold for ulike bygningstyper fra Holtes FDV-nøkkel. Bygningsareal, strømpris og standard kan endres."; }
        }

        public string Vendor
        {
            get { return "Qualeria AS"; }
        }

        public IEnumerable<AutomatableParameter> AutomatableParameters
        {
            // Returns null rather than an empty sequence, so consumers must check for null before
            // enumerating.
            get { return null; }
        }

        public IEnumerable<Guid> SupportedClassifications
        {
            // Returns the list built in the constructor, typed as a read-only sequence.
            get { return _supportedClassifications; }
        }

        public IVersusCostPluginComputer CreateComputer()
        {
            // Each call gives a fresh computer with its own empty model list.
            return new FdvPluginComputer();
        }

        public VersusCostPluginUI CreateUI(IVersusCostPluginModel model)
        {
            // FdvPluginUI reads the model through an `as` cast to FdvPluginModel, so the model
            // passed here needs to be of that type for the UI to work.
            return new FdvPluginUI(model);
        }
    }
}
