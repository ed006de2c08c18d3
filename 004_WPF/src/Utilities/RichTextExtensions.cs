using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Threading;

namespace Utilities
{
	public static class RichTextExtensions
	{
		/// <summary>
		/// Reads stored rich text (RTF) into its paragraphs. Text that is not RTF becomes plain
		/// paragraphs.
		/// </summary>
		public static List<Paragraph> GetStringAsXamlParagraphs(this string text)
		{
			var document = new FlowDocument();
			var range = new TextRange(document.ContentStart, document.ContentEnd);
			using (var stream = new MemoryStream(Encoding.UTF8.GetBytes(text)))
			{
				try
				{
					range.Load(stream, DataFormats.Rtf);
				}
				catch (ArgumentException)
				{
					range.Text = text;
				}
			}
			return document.Blocks.OfType<Paragraph>().ToList();
		}

		/// <summary>
		/// Builds, on the dispatcher's thread, one TextBlock holding the paragraphs' inlines with a
		/// line break between paragraphs.
		/// </summary>
		public static TextBlock GetParagraphsAsTextBlock(this IEnumerable<Paragraph> paragraphs, Dispatcher dispatcher)
		{
			return (TextBlock)dispatcher.Invoke(new Func<TextBlock>(() =>
			{
				var block = new TextBlock { TextWrapping = TextWrapping.Wrap };
				foreach (Paragraph paragraph in paragraphs)
				{
					if (block.Inlines.Count > 0)
						block.Inlines.Add(new LineBreak());
					block.Inlines.AddRange(paragraph.Inlines.ToList());
				}
				return block;
			}));
		}
	}
}
