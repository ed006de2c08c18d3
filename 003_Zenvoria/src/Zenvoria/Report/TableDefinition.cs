/*
 * Holds a table's style and column list; each constructor chains to the parameterless one, which
 * starts Columns empty.
 */
using System.Collections.Generic;

namespace Zenvoria.Report {
   public class TableDefinition {
      private Style              	_style;
      private List<ColumnDefinition>   _columns;
      	
		public Style Style {
			get { return _style; }
			set { _style = value; }
		}
        
		public List<ColumnDefinition> Columns {
			get { return _columns; }
		}
        
        public TableDefinition() {
        	_columns = new List<ColumnDefinition>();
        }

        public TableDefinition( Style style) : this() {
        	_style = style;
        }

        public TableDefinition( Style style, List<ColumnDefinition> columns) : this( style) {
        	// Keeps the caller's list itself, replacing the empty one, so both sides share later
        	// changes.
        	_columns = columns;
        }
    }
}
