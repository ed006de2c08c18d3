using System;
using System.IO;
using System.Reflection;
using Microsoft.Win32;
using Unity;
using Versus.Infrastructure;
using Versus.Infrastructure.Services;

namespace VersusApp
{
    /// <summary>
    /// Saves the project to XML files, and finds the program's folders.
    /// </summary>
    public class FileHelper
    {
        private readonly IUnityContainer _container;

        public FileHelper(IUnityContainer container)
        {
            _container = container;
        }

        /// <summary>
        /// The user's folder for Versus projects: "Versus" in My Documents, made when missing.
        /// </summary>
        public static string GetVersusDefaultFolder()
        {
            string folder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), "Versus");
            Directory.CreateDirectory(folder);
            return folder;
        }

        /// <summary>
        /// The folder of that name beside the program.
        /// </summary>
        public static string GetDirectoryForReal(string folder)
        {
            return Path.Combine(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location), folder);
        }

        /// <summary>
        /// Saves the project to the file, which becomes the current file and the most recently used.
        /// </summary>
        public void SaveFile(string fileName)
        {
            new XmlFileSerializer().Save(fileName, _container);
            _container.Resolve<ICurrentSessionService>().CurrentFileName = fileName;
            _container.Resolve<IMostRecentlyUsedService>().Add(new MostRecentlyUsedEntry(fileName, DateTime.Now));
        }

        /// <summary>
        /// Asks for a file name and saves the project there; nothing is saved when the user cancels.
        /// </summary>
        public void SaveFileAsGui()
        {
            var saveFileDialog = new SaveFileDialog
            {
                InitialDirectory = GetVersusDefaultFolder(),
                DefaultExt = ".xml",
                Filter = "Versus xml files (.xml)|*.xml"
            };
            if (saveFileDialog.ShowDialog() == true)
                SaveFile(saveFileDialog.FileName);
        }
    }
}
