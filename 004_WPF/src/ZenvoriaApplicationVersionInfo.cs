/*
 * Plain data holder for version and environment details that go with an error report. All of its
 * properties are settable strings that start as null. When ErrorDialog receives a non-null
 * instance, it shows the mail link and builds the mail body from it. Its ActiveProduct value also
 * goes into the mail subject.
 */
namespace WPF
{
    /// <summary>
    /// Holder på informasjon som legges ved en feilmelding,
    /// gjør det mulig å kommunisere hvilke versjoner som ble benyttet.
    /// </summary>
    public class ZenvoriaApplicationVersionInfo
    {
        public ZenvoriaApplicationVersionInfo()
        {
        }

        public string Path { get; set; }
        public string AssemblyVersion { get; set; }
        public string DatabaseFrameworkVersion { get; set; }
        public string DatabaseFacilityManagementVersion { get; set; }
        public string DatabaseProjectEconomyVersion { get; set; }
        public string DatabaseSmartKalkVersion { get; set; }
        public string DatabaseProjectTrackingVersion { get; set; }
        public string Server { get; set; }
        public string Database { get; set; }
        public string LoginMode { get; set; }
        public string ActiveProduct { get; set; }
        public string OSVersion { get; set; }
        public string ServicePack { get; set; }
        public string CustomerNumber { get; set; }
        public string MachineId { get; set; }
        
    }
}
