/*
 * Describes wizard navigation by pairing each page with a table from a WizardResult to the ID of
 * the page that follows. PageMap is a single such pair, used to fill that table.
 */
using System;
using System.Collections.Generic;
using Zaltaren.Infrastructure.Commanding;
using WPF.Helpers;
using System.Windows;
using System.Windows.Controls;

namespace WPF.Wizard
{
  #region Helper classes PageMapping

  public class PageMap
  {
    public PageMap(WizardResult result, Int32 pageID)
    {
      Id = pageID;
      Result = result;
    }

    public Int32 Id { get; set; }

    public WizardResult Result { get; set; }
  }

  /// <summary>
  /// Mapping rules for wizard template, using a type of context 'T'
  /// </summary>
  [System.Diagnostics.DebuggerDisplay("ID = {Page.ID}; Mapping.Count = {Mapping.Count}")]
  public class PageMapping<T>
  {
    internal IDictionary<WizardResult, Int32> Mapping { get; set; }

    public IWizardPage<T> Page { get; set; }

    /// <summary>
    /// The given dictionary is stored as is, so later changes the caller makes to it show up here.
    /// </summary>
    public PageMapping(IWizardPage<T> page, IDictionary<WizardResult, Int32> mapping)
    {
      Page = page;
      Mapping = mapping;
    }

    public PageMapping(IWizardPage<T> page)
      : this(page, new Dictionary<WizardResult, Int32>())
    {
    }

    /// <summary>
    /// The first mapping for a result wins and a second one for the same result is ignored. Adding
    /// One→3 after One→2 keeps 2.
    /// </summary>
    public void AddMapping(WizardResult result, Int32 pageID)
    {
      if(!Mapping.ContainsKey(result))
      {
        Mapping.Add(result, pageID);
      }
    }
  }

  /// <summary>
  /// Follows the same rules as PageMapping&lt;T&gt;, for IWizardPage2 pages whose context type
  /// implements IPageViewModel.
  /// </summary>
  public class PageMapping2<T>
  where T : IPageViewModel
  {
    private IDictionary<WizardResult, Int32> _mapping;
    internal IDictionary<WizardResult, Int32> Mapping { get { return _mapping; } set { _mapping = value; } }

    public IWizardPage2<T> Page { get; set; }

    public PageMapping2(IWizardPage2<T> page, IDictionary<WizardResult, Int32> mapping)
    {
      Page = page;
      _mapping = mapping;
    }

    public PageMapping2(IWizardPage2<T> page)
      : this(page, new Dictionary<WizardResult, Int32>())
    {
    }

    public void AddMapping(WizardResult result, Int32 pageID)
    {
      if(!_mapping.ContainsKey(result))
      {
        _mapping.Add(result, pageID);
      }
    }
  }
  #endregion
}
