/*
 * Abstract fixed-size grid: the constructor builds one bold header row plus Rows data rows, each
 * with Columns text cells, and adds no rows afterwards. A subclass overrides GetRowContents, sets
 * Headers and then calls LayoutSubviews. LayoutSubviews writes each data row's definitions into
 * its cells by the row's index, then writes the header row. With 3 columns and 2 rows there are
 * three RowViews, the header at index -1 and rows 0 and 1, each with three CellViews.
 */
using System;
using System.Collections.Generic;
using Android.Content;
using Android.Views;
using Android.Widget;
using System.Linq;
using Weltador.Uma.Controls.Calendar.Android;
using TimeTracker.Core.VMs;
using Weltador.Uma.Controls.CalendarControl;
using Android.Graphics;

namespace com.weltatro.timetracker10.android.Controls.TableLists
{
    public abstract class TableList : TableLayout
    {
        Context _context;
        RowView _header;

        protected abstract IEnumerable<TableListCellDefinition> GetRowContents(int index);

        public TableList(Context context, int columns, int rows) : base(context)
        {
            _context = context;

            // Both counts must be at least 1; zero or a negative count throws before any row is
            // built.
            if (columns < 1)
            {
                throw new Exception("Columns must be >= 1");
            }

            if (rows < 1)
            {
                throw new Exception("Rows must be >= 1");
            }

            Columns = columns;
            Rows = rows;

            Initialize();
        }

        public int Columns { get; private set; }
        public int Rows { get; private set; }
        protected IEnumerable<TableListCellDefinition> Headers { get; set; }

        private IEnumerable<RowView> AllViews => this.GetSubViews().OfType<RowView>();
        /// <summary>
        /// The header is excluded by reference, not by its -1 index.
        /// </summary>
        private IEnumerable<RowView> RowViews => AllViews.Where(i => i != _header);

        private void Initialize()
        {
            this.StretchAllColumns = true;
            this.ShrinkAllColumns = true;
            this._header = new RowView(this._context, this.Columns)
            {
                BackgroundColor = Colors.WeltadorLightGreen.AsDroidColor(),
                BoldFactorRow = true,
                LayoutParameters = new ViewGroup.LayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.WrapContent),
            };

            this.AddView(_header);

            for (int i = 0; i < this.Rows; i++)
            {
                this.AddView(new RowView(this._context, this.Columns, i)
                {
                    LayoutParameters = new ViewGroup.LayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.WrapContent),
                });
            }
        }

        public void LayoutSubviews()
        {
            foreach (var row in RowViews)
            {
                // Each row passes its own index, so GetRowContents is called once for each of 0 to
                // Rows-1, in child order.
                row.UpdateContents(GetRowContents(row.Index));
            }

            // Headers must be non-null here, because UpdateContents counts the sequence; the
            // header row is filled after the data rows.
            _header.UpdateContents(Headers);
        }

        private class RowView : TableRow
        {
            Context _context;
            Color _backgrounColorRow;
            bool _boldFactorRow;
            int _columns;
            LayoutParams _cellParam;

            public Color BackgroundColor
            {
                get { return _backgrounColorRow; }
                set
                {
                    _backgrounColorRow = value;
                    this.SetBackgroundColor(_backgrounColorRow);
                }
            }

            public int Index { get; private set; }

            public bool BoldFactorRow
            {
                get { return _boldFactorRow; }
                set
                {
                    // The flag is only stored; it reaches the cells the next time UpdateContents
                    // runs.
                    _boldFactorRow = value;
                }
            }


            /// <summary>
            /// Header rows use index -1, which marks a row with no data position.
            /// </summary>
            public RowView(Context context, int columns) : this(context, columns, -1) 
            {}

            public RowView(Context context, int columns, int index) : base(context)
            {
                _context = context;
                _columns = columns;
                Index = index;
                Initialize();
            }

            public IEnumerable<CellView> Cells => this.GetSubViews().OfType<CellView>();

            /// <summary>
            /// Cells are filled by position, entry i into cell i. More entries than Columns would
            /// index past the cell array and throw; fewer leave the trailing cells with their old
            /// text. Every filled cell also takes the row's bold flag and 15 sp text.
            /// </summary>
            public void UpdateContents(IEnumerable<TableListCellDefinition> contentData)
            {
                var cellViews = Cells.ToArray();

                for (int i = 0; i < contentData.Count(); i++)
                {
                    var cell = cellViews[i];
                    var item = contentData.ToArray()[i];

                    cell.Text = item.Contents;
                    cell.BoldFactor = BoldFactorRow;
                    cell.CellTextSize = 15;
                }
            }

            private void Initialize()
            {
                // One WrapContent LayoutParams instance is shared by every cell in the row.
                _cellParam = new TableRow.LayoutParams(ViewGroup.LayoutParams.WrapContent, ViewGroup.LayoutParams.WrapContent);
                for (int i = 0; i < _columns; i++)
                {
                    this.AddView(new CellView(_context), _cellParam);
                }
            }
        }

        private class CellView : TextView
        {
            Context _context;
            int _cellTextSize;
            bool _boldFactor;

            public int CellTextSize
            {
                get { return _cellTextSize; }
                set
                {
                    _cellTextSize = value;
                    this.SetTextSize(Android.Util.ComplexUnitType.Sp, _cellTextSize);
                }
            }

            public bool BoldFactor
            {
                get { return _boldFactor; }
                set
                {
                    _boldFactor = value;
                    if (_boldFactor)
                    {
                        this.SetTypeface(null, TypefaceStyle.Bold);
                    }
                    else
                    {
                        this.SetTypeface(null, TypefaceStyle.Normal);
                    }
                }
            }

            public CellView(Context context) : base(context)
            {
                _context = context;
                Initialize();
            }

            private void Initialize()
            {
                // Padding is 6 px on the left, top and bottom and none on the right, with the text
                // aligned left.
                this.SetPadding(6, 6, 0, 6);
                this.Gravity = GravityFlags.Left;
            }
        }
    }

}
