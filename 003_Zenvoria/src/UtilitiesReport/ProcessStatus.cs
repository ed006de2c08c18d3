using Zenvoria.Report;

namespace UtilitiesReport {
   /// <summary>
   /// Define status de um processo
   /// </summary>
   public enum ProcessStatus {
      /// <summary>
      /// Success is 0, so a default ProcessStatus reads as success.
      /// </summary>
      Success, ErrorNoDefaultApp, ErrorGeneric
   }
}
