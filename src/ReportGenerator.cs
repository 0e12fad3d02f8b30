/*
 * Builds three in-memory report tables from database records, one for each public Build method.
 * Each Build method clears its table, loads a price schedule, picks the accounts to scan and then
 * runs one or more passes, each for a single ReportKind. A pass first calls ConfigureColumns to
 * point the shared ColumnNames instance at that kind's table and column names. It then builds a
 * condition list for every account, fetches matching records in pages of 10000 and hands each
 * record to a row-adding method, which may run further lookups. Passes share the columns,
 * currentAccount, accounts and writer fields, so each pass overwrites what the previous one set,
 * and the row methods rely on them being set first.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

internal sealed partial class ReportGenerator
{
    #region 変数

    /// <summary>
    /// Holds the table and column names for one kind. ConfigureColumns rewrites it at the start of
    /// every pass, and the row and lookup methods read it, so it always describes the pass that is
    /// running.
    /// </summary>
    private ReportGenerator.ColumnNames columns = new ReportGenerator.ColumnNames();
    /// <summary>
    /// Created from the freshly loaded schedule in each Build method. Only AddReportRow uses it, to
    /// get net and gross values, and it stays null until a schedule has loaded.
    /// </summary>
    private RecordWriter writer;
    /// <summary>
    /// The account whose records are being read. It is set at the top of every account loop so that
    /// FindPostingDate and ApplyAdjustments query with the same account number as the outer search.
    /// </summary>
    private PeriodRecord currentAccount;
    /// <summary>
    /// Supplies the database connection, the cancellation check and IncludesAllDocuments to every
    /// pass. The constructor sets it.
    /// </summary>
    private AppContext session;
    /// <summary>
    /// Output of BuildFirstReport. It is created once in InitializeTables with a primary key, and
    /// later runs only clear its rows.
    /// </summary>
    private DataTable reportTable;
    /// <summary>
    /// Set to false when BuildFirstReport starts. It becomes true only after every requested pass
    /// has finished without cancellation.
    /// </summary>
    private bool resultsReady;
    /// <summary>
    /// Lower bound of the date-range condition that LoadReport places on the kind's date column.
    /// </summary>
    private DateTime startDate;
    /// <summary>
    /// Upper bound of the same date-range condition in LoadReport.
    /// </summary>
    private DateTime endDate;
    /// <summary>
    /// When true, BuildFirstReport runs the First pass.
    /// </summary>
    private bool firstPass;
    /// <summary>
    /// When true, BuildFirstReport runs the Second pass, after the First pass if that is also
    /// requested.
    /// </summary>
    private bool secondPass;
    /// <summary>
    /// Output of BuildSecondReport; AddAdjustmentRow fills it.
    /// </summary>
    private DataTable adjustmentTable;
    /// <summary>
    /// Set to false when BuildSecondReport starts, and to true only after all four of its passes
    /// complete.
    /// </summary>
    private bool adjustmentsReady;
    /// <summary>
    /// Passed to FilterByDate to choose accounts. When true, it also makes LoadAdjustments add a
    /// grouped date condition built from periodStart.
    /// </summary>
    private bool hasPostings;
    /// <summary>
    /// Reference date for both FilterByDate and the optional date condition in LoadAdjustments.
    /// </summary>
    private DateTime periodStart;
    /// <summary>
    /// Price threshold for AddAdjustmentRow. At zero or below, the posting-date lookup is never
    /// run.
    /// </summary>
    private decimal threshold;
    /// <summary>
    /// Output of BuildThirdReport; AddDetailRow fills it.
    /// </summary>
    private DataTable detailTable;
    /// <summary>
    /// Completion flag for BuildThirdReport, used the same way as adjustmentsReady.
    /// </summary>
    private bool isDetailed;
    /// <summary>
    /// Plays the role for LoadDetails that hasPostings plays for LoadAdjustments: it chooses
    /// accounts and switches on the periodEnd date condition.
    /// </summary>
    private bool includeZero;
    /// <summary>
    /// Reference date for FilterByDate and for the optional date condition in LoadDetails.
    /// </summary>
    private DateTime periodEnd;
    /// <summary>
    /// Price threshold for AddDetailRow. At zero or below, the posting-date lookup is skipped.
    /// </summary>
    private decimal limit;

    /// <summary>
    /// Replaced by a new schedule at the start of every Build method. The writer is built from it
    /// only after it loads.
    /// </summary>
    private PriceSchedule schedule;
    /// <summary>
    /// Accounts to scan, as returned by FilterByDate. Once a Build method gets past schedule
    /// loading, this list always has at least one entry, because the current period is added when
    /// the query returns none.
    /// </summary>
    private List<PeriodRecord> accounts;
    /// <summary>
    /// Set only when a schedule fails to load. No other code in this class resets it.
    /// </summary>
    private string errorText;

    #endregion

    #region プロパティ

    public AppContext GetSession()
    {
        return this.session;
    }

    public void SetSession( AppContext value )
    {
        this.session = value;
    }

    public DataTable GetReportTable()
    {
        return this.reportTable;
    }

    public void SetReportTable( DataTable value )
    {
        this.reportTable = value;
    }

    public bool GetResultsReady()
    {
        return this.resultsReady;
    }

    public void SetResultsReady( bool value )
    {
        this.resultsReady = value;
    }

    public DateTime GetStartDate()
    {
        return this.startDate;
    }

    public void SetStartDate( DateTime value )
    {
        this.startDate = value;
    }

    public DateTime GetEndDate()
    {
        return this.endDate;
    }

    public void SetEndDate( DateTime value )
    {
        this.endDate = value;
    }

    public bool GetFirstPass()
    {
        return this.firstPass;
    }

    public void SetFirstPass( bool value )
    {
        this.firstPass = value;
    }

    public bool GetSecondPass()
    {
        return this.secondPass;
    }

    public void SetSecondPass( bool value )
    {
        this.secondPass = value;
    }

    public DataTable GetAdjustmentTable()
    {
        return this.adjustmentTable;
    }

    public void SetAdjustmentTable( DataTable value )
    {
        this.adjustmentTable = value;
    }

    public bool GetAdjustmentsReady()
    {
        return this.adjustmentsReady;
    }

    public void SetAdjustmentsReady( bool value )
    {
        this.adjustmentsReady = value;
    }

    public bool GetHasPostings()
    {
        return this.hasPostings;
    }

    public void SetHasPostings( bool value )
    {
        this.hasPostings = value;
    }

    public DateTime GetPeriodStart()
    {
        return this.periodStart;
    }

    public void SetPeriodStart( DateTime value )
    {
        this.periodStart = value;
    }

    public decimal GetThreshold()
    {
        return this.threshold;
    }

    public void SetThreshold( decimal value )
    {
        this.threshold = value;
    }

    public DataTable GetDetailTable()
    {
        return this.detailTable;
    }

    public void SetDetailTable( DataTable value )
    {
        this.detailTable = value;
    }

    public bool GetIsDetailed()
    {
        return this.isDetailed;
    }

    public void SetIsDetailed( bool value )
    {
        this.isDetailed = value;
    }

    public bool GetIncludeZero()
    {
        return this.includeZero;
    }

    public void SetIncludeZero( bool value )
    {
        this.includeZero = value;
    }

    public DateTime GetPeriodEnd()
    {
        return this.periodEnd;
    }

    public void SetPeriodEnd( DateTime value )
    {
        this.periodEnd = value;
    }

    public decimal GetLimit()
    {
        return this.limit;
    }

    public void SetLimit( decimal value )
    {
        this.limit = value;
    }

    public PriceSchedule GetSchedule()
    {
        return this.schedule;
    }

    public void SetSchedule( PriceSchedule value )
    {
        this.schedule = value;
    }

    public List<PeriodRecord> GetAccounts()
    {
        return this.accounts;
    }

    public void SetAccounts( List<PeriodRecord> value )
    {
        this.accounts = value;
    }

    public string GetErrorText()
    {
        return this.errorText;
    }

    /// <summary>
    /// Private, so only the Build methods in this class can set the error text; callers read it
    /// through GetErrorText.
    /// </summary>
    private void SetErrorText( string value )
    {
        this.errorText = value;
    }

    #endregion

    #region コンストラクタ

    /// <summary>
    /// The three tables are created here once. The Build methods only clear and refill them, so a
    /// table obtained through a getter is the one that gets filled, unless a setter replaces it.
    /// </summary>
    public ReportGenerator( AppContext session )
    {
        this.SetSession( session );

        this.InitializeTables();
    }

    #endregion

    #region 関数

    /// <summary>
    /// Fills reportTable for the range _startDate to _endDate by running the First pass, the Second
    /// pass or both, in that order. It returns false if the schedule fails to load, which also sets
    /// the error text, or if a pass ends cancelled. In either case resultsReady stays false, and
    /// any rows a pass already added remain in the table.
    /// </summary>
    public bool BuildFirstReport( DateTime _startDate, DateTime _endDate, bool _firstPass, bool _secondPass )
    {
        bool _succeeded = false;

        this.SetStartDate( _startDate );
        this.SetEndDate( _endDate );
        this.SetFirstPass( _firstPass );
        this.SetSecondPass( _secondPass );

        // The rows are removed and the removal committed, so the table starts each run empty and
        // with no pending row changes.
        this.GetReportTable().Rows.Clear();
        this.GetReportTable().AcceptChanges();

        this.SetResultsReady( false );

        // A new schedule is created on every call. It must load before the writer can be made from
        // it.
        this.SetSchedule( new PriceSchedule( this.GetSession().GetDatabase().GetConnection(), string.Empty ) );

        // If the schedule fails to load, the error text is set and the method returns before any
        // accounts are read.
        if ( this.GetSchedule().TryLoad() ) { this.writer = new RecordWriter( this.GetSchedule() ); }
        else { this.SetErrorText( StringTable.iv( 1764336462 ) ); return _succeeded; }

        // Unlike the other Build methods, this one always passes true as FilterByDate's flag and
        // uses the start date as the reference date.
        this.SetAccounts( RecordQueries.FilterByDate( this.GetSession().GetDatabase().GetConnection(), true, this.GetStartDate() ) );

        // An empty account list falls back to the database's current period, so every pass scans
        // at least one account.
        if ( this.GetAccounts().Count < 1 ) { this.GetAccounts().Add( this.GetSession().GetDatabase().GetCurrentPeriod() ); }

        // The Second pass runs only if a requested First pass was not cancelled. With both flags
        // false, the method succeeds and leaves the table empty.
        if ( this.GetFirstPass() && ! this.LoadReport( ReportKind.First ) ) { return _succeeded; }

        if ( this.GetSecondPass() && ! this.LoadReport( ReportKind.Second ) ) { return _succeeded; }

        this.SetResultsReady( true );
        _succeeded = true;
        return _succeeded;
    }

    /// <summary>
    /// Fills adjustmentTable by running LoadAdjustments for the First, Third, Fourth and Fifth
    /// kinds in that order, stopping at the first cancelled pass. _hasPostings both selects
    /// accounts through FilterByDate and switches on the periodStart condition. _threshold drives
    /// the posting-date check in AddAdjustmentRow.
    /// </summary>
    public bool BuildSecondReport( bool _hasPostings, DateTime _periodStart, decimal _threshold )
    {
        bool _succeeded = false;

        // 引数処理
        this.SetHasPostings( _hasPostings );
        this.SetPeriodStart( _periodStart );
        this.SetThreshold( _threshold );

        // Clears the table and commits the removal so that a new run does not append to the
        // previous results.
        this.GetAdjustmentTable().Rows.Clear();
        this.GetAdjustmentTable().AcceptChanges();

        this.SetAdjustmentsReady( false );

        this.SetSchedule( new PriceSchedule( this.GetSession().GetDatabase().GetConnection(), string.Empty ) );

        if ( this.GetSchedule().TryLoad() ) { this.writer = new RecordWriter( this.GetSchedule() ); }
        else { this.SetErrorText( StringTable.iv( 1764336462 ) ); return _succeeded; }

        // The hasPostings flag and periodStart choose which accounts are scanned.
        this.SetAccounts( RecordQueries.FilterByDate( this.GetSession().GetDatabase().GetConnection(), this.GetHasPostings(), this.GetPeriodStart() ) );

        if ( this.GetAccounts().Count < 1 ) { this.GetAccounts().Add( this.GetSession().GetDatabase().GetCurrentPeriod() ); }

        // Every pass appends to the same table, so rows from all four kinds end up together. Each
        // call reconfigures ColumnNames for its kind before reading.
        if ( !this.LoadAdjustments( ReportKind.First ) ) { return _succeeded; }

        if ( !this.LoadAdjustments( ReportKind.Third ) ) { return _succeeded; }

        if ( !this.LoadAdjustments( ReportKind.Fourth ) ) { return _succeeded; }

        if ( !this.LoadAdjustments( ReportKind.Fifth ) ) { return _succeeded; }

        this.SetAdjustmentsReady( true );
        _succeeded = true;
        return _succeeded;
    }

    /// <summary>
    /// Fills detailTable by running LoadDetails for the First, Third, Fourth and Fifth kinds in
    /// order, stopping at the first cancelled pass. _includeZero and _periodEnd select accounts and
    /// the optional date condition, and _limit drives the posting-date check in AddDetailRow.
    /// </summary>
    public bool BuildThirdReport( bool _includeZero, DateTime _periodEnd, decimal _limit )
    {
        bool _succeeded = false;

        // 引数処理
        this.SetIncludeZero( _includeZero );
        this.SetPeriodEnd( _periodEnd );
        this.SetLimit( _limit );

        // Clears and commits, as in the other Build methods, so each run starts from an empty
        // detail table.
        this.GetDetailTable().Rows.Clear();
        this.GetDetailTable().AcceptChanges();

        this.SetIsDetailed( false );

        this.SetSchedule( new PriceSchedule( this.GetSession().GetDatabase().GetConnection(), string.Empty ) );

        if ( this.GetSchedule().TryLoad() ) { this.writer = new RecordWriter( this.GetSchedule() ); }
        else { this.SetErrorText( StringTable.iv( 1764336462 ) ); return _succeeded; }

        // Accounts are chosen from the includeZero flag and periodEnd.
        this.SetAccounts( RecordQueries.FilterByDate( this.GetSession().GetDatabase().GetConnection(), this.GetIncludeZero(), this.GetPeriodEnd() ) );

        if ( this.GetAccounts().Count < 1 ) { this.GetAccounts().Add( this.GetSession().GetDatabase().GetCurrentPeriod() ); }

        // As in BuildSecondReport, all four passes append to one table, and the method returns
        // false at the first cancellation.
        if ( !this.LoadDetails( ReportKind.First ) ) { return _succeeded; }

        if ( !this.LoadDetails( ReportKind.Third ) ) { return _succeeded; }

        if ( !this.LoadDetails( ReportKind.Fourth ) ) { return _succeeded; }

        if ( !this.LoadDetails( ReportKind.Fifth ) ) { return _succeeded; }

        this.SetIsDetailed( true );
        _succeeded = true;
        return _succeeded;
    }

    /// <summary>
    /// Builds one condition list per account, pages through the kind's table and passes every
    /// record to AddAdjustmentRow. An account with no matches simply adds no rows. The result is
    /// true unless the session reports cancellation at the end.
    /// </summary>
    private bool LoadAdjustments( ReportKind _type )
    {
        PeriodRecord _account = null;
        ConditionList _condition;
        QueryResult _row;
        int _offset;
        string[] _conditions, _searchs, _inquirys;
        bool _succeeded = false;

        // 取得種別によって変化する設定をまとめて行う
        this.ConfigureColumns( _type );

        // Records are fetched in pages of 10000. Each fetch starts at _offset, and the offset
        // grows by the page size until a fetch returns null. For example, with 25000 matches the
        // pages start at 0, 10000 and 20000, and the loop ends when the fetch at 30000 returns
        // null.
        int _pageSize = 10000;

        foreach ( PeriodRecord s in this.GetAccounts() )
        {
            _account = s;
            this.currentAccount = _account;
            // Paging restarts from offset 0 for every account.
            _pageSize = 10000;
            _offset = 0;

            // 基本の検索条件
            _conditions = new string[ 2 ];
            // The base conditions match the current account number and the kind's code column.
            _conditions[ 0 ] = string.Format( StringTable.iv( 1764294863 ), _account.Number );
            _conditions[ 1 ] = string.Format( StringTable.iv( 1764336301 ), this.columns.GetCodeColumn() );

            // コンディションリスト作成
            _condition = RecordQueries.HashUtil.BuildConditions( _conditions );

            // The periodStart condition is wrapped in parentheses so that it stays one group
            // between the surrounding AND operators.
            if ( this.GetHasPostings() )
            {
                _condition.AddAnd();
                _condition.AddOpenParen();

                _inquirys = new string[ 1 ];
                _inquirys[ 0 ] = string.Format( StringTable.iv( 1764336349 ),
                                                this.columns.GetDateColumn(),
                                                RecordQueries.HashUtil.ToDateLiteral( this.GetPeriodStart() )
                                                );
                RecordQueries.HashUtil.AppendConditions( ref _condition, _inquirys );

                _condition.AddCloseParen();
            }

            // Conditions on the kind's filter and flag columns are always added in this method,
            // whatever hasPostings is.
            _condition.AddAnd();

            _searchs = new string[ 2 ];

            _searchs[ 0 ] = string.Format( StringTable.iv( 1764336334 ), this.columns.GetFilterColumn() );
            _searchs[ 1 ] = string.Format( StringTable.iv( 1764336368 ), this.columns.GetFlagColumn() );
            RecordQueries.HashUtil.AppendConditions( ref _condition, _searchs );

            // The Fifth kind gets one more fixed condition unless the session includes all
            // documents.
            if ( _type == ReportKind.Fifth && !this.GetSession().IncludesAllDocuments() )
            {
                _condition.AddAnd();
                _inquirys = new string[ 1 ];
                _inquirys[ 0 ] = StringTable.iv( 1764336366 );

                RecordQueries.HashUtil.AppendConditions( ref _condition, _inquirys );
            }

            // This time-column condition is appended for every kind, after all the kind-specific
            // ones.
            _condition.AddAnd();
            _inquirys = new string[ 1 ];
            // This compares the time column against DateTime.MinValue, the default DateTime value.
            _inquirys[ 0 ] = string.Format( StringTable.iv( 1764326852 ),
                                              this.columns.GetTimeColumn(),
                                              RecordQueries.HashUtil.ToDateLiteral( DateTime.MinValue )
                                              );
            RecordQueries.HashUtil.AppendConditions( ref _condition, _inquirys );

            while ( true )
            {
                // The result comes back positioned on its first record, or as null when nothing
                // matches from this offset on.
                _row = RecordQueries.FetchFirstRecord( this.GetSession().GetDatabase().GetConnection(),
                                this.columns.GetTableName(),
                                _condition,
                                null, null,
                                _offset,
                                _pageSize );

                if ( _row == null )
                {
                    break;
                }

                // A do/while is used because the result already sits on its first record. Read
                // moves to the next record and ends the page when it returns false.
                do
                {
                    // Cancellation stops processing the current page. The method's result then
                    // becomes false.
                    if ( this.GetSession().IsCancelled() )
                    {

                        // 中断
                        break;
                    }

                    // 受信投入
                    this.AddAdjustmentRow( _row, _type );

                } while ( _row.Read() );

                _offset += _pageSize;
            }
        }

        // Success depends only on the cancellation state at the end, not on how many rows were
        // added.
        if ( !this.GetSession().IsCancelled() ) { _succeeded = true; }

        return _succeeded;
    }

    //格納
    private void AddAdjustmentRow( QueryResult _sourceRow, ReportKind _type )
    {
        // For the First and Third kinds, a record is kept only when its status column holds one of
        // three StringTable values. The other kinds skip this check.
        if ( _type == ReportKind.First || _type == ReportKind.Third )
        {
            if ( _sourceRow.Field( this.columns.GetStatusColumn() ).AsString() != StringTable.iv( 1764336158 )
                        && _sourceRow.Field( this.columns.GetStatusColumn() ).AsString() != StringTable.iv( 1764326678 )
                        && _sourceRow.Field( this.columns.GetStatusColumn() ).AsString() != StringTable.iv( 1764326670 ) )
            {
                return;
            }
        }

        // A non-empty type column switches amount and quantity to the base columns. The price is
        // always read from the plain amount column.
        bool _is_base = !string.IsNullOrEmpty( _sourceRow.Field( this.columns.GetTypeColumn() ).AsString() );
        DateTime _add_date = _sourceRow.Field( this.columns.GetEntryDateColumn() ).AsDateTime();
        DateTime _add_time = _sourceRow.Field( this.columns.GetTimeColumn() ).AsDateTime();

        // All three values are rounded to two decimals before any sign checks. A quantity of 0.004
        // therefore rounds to 0, and the record is dropped just below.
        decimal _price = Math.Round( _sourceRow.Field( this.columns.GetAmountColumn() ).AsDecimal(), 2 );
        decimal _amount = 0;
        decimal _quantity = 0;
        if ( _is_base )
        {
            _amount = Math.Round( _sourceRow.Field( this.columns.GetBaseAmountColumn() ).AsDecimal(), 2 );
            _quantity = Math.Round( _sourceRow.Field( this.columns.GetBaseQuantityColumn() ).AsDecimal(), 2 );
        }
        else
        {
            _amount = Math.Round( _sourceRow.Field( this.columns.GetAmountColumn() ).AsDecimal(), 2 );
            _quantity = Math.Round( _sourceRow.Field( this.columns.GetQuantityColumn() ).AsDecimal(), 2 );
        }

        // The sign flag decides which values are negated in the kind-specific handling that
        // follows.
        bool _addition = _sourceRow.Field( this.columns.GetSignColumn() ).AsBoolean();

        if ( _quantity == 0 ) { return; }

        // First and Fourth keep only positive quantities, and negate amount and price when the
        // sign flag is set. Third and Fifth keep only negative quantities, make the quantity
        // positive, and negate amount and price when the flag is clear. For example, a Third
        // record with quantity -3, amount 120 and the flag clear becomes quantity 3 and amount
        // -120. It is then dropped because its amount is not positive.
        if ( _type == ReportKind.First || _type == ReportKind.Fourth )
        {
            if ( _quantity < 0 ) { return; }
            if ( _addition )
            {
                // 加算の場合は行自体をマイナスにする必要がある
                _amount = _amount * -1;
                _price = _price * -1;
            }
        }
        else
        {
            if ( _quantity > 0 ) { return; }
            if ( _addition )
            {
                _quantity = _quantity * -1;
            }
            else
            {
                _quantity = _quantity * -1;
                _amount = _amount * -1;
                _price = _price * -1;
            }
        }

        // Any record whose amount is zero or negative after the sign handling is dropped before a
        // row is built.
        bool _no_ship = _amount <= 0;

        // With a positive threshold, a record priced below it is checked in FindPostingDate. For
        // example, with threshold 50 and price 30 the lookup runs, and any posting date it finds
        // marks the record to be dropped.
        if ( !_no_ship && this.GetThreshold() > 0 && _price < this.GetThreshold() )
        {
            bool _skip;
            DateTime _postingDate = this.FindPostingDate( this.columns.GetLookupColumn(), _sourceRow.Field( this.columns.GetKeyColumn() ).AsInt32(), this.currentAccount.Number, out _skip );

            if ( _skip ) { return; }

            // DateTime.MinValue means no posting date was found. Any other date zeroes the values,
            // and the record is then dropped.
            if ( _postingDate != DateTime.MinValue )
            {
                _no_ship = true;
                _amount = 0;
                _price = 0;
            }
        }

        // Days elapsed is today's whole OLE Automation day number minus the entry date's truncated
        // day number. With today at day 45000 and an entry at 44990.2, the result is 45000 - 44990
        // = 10.
        int _days = 0;

        if ( !_no_ship )
        {
            DateTime _now = DateTime.Now;
            _days = (int) _now.Date.ToOADate() - (int) _add_date.ToOADate();
        }

        // An entry dated after today would give a negative count, so it is clamped to 0.
        if ( _days < 0 ) { _days = 0; }
        if ( _no_ship ) { return; }

        // 行生成
        DataRow _row = this.GetAdjustmentTable().NewRow();
        // Cells are set by the column names added in InitializeTables. A name missing there makes
        // the assignment throw. Each row gets a new Guid.
        _row[ StringTable.iv( 1764310478)] = Guid.NewGuid();
        _row[ StringTable.iv( 1764294756)] = _sourceRow.Field( this.columns.GetCodeColumn() ).AsString();
        _row[ StringTable.iv( 1764301950)] = _sourceRow.Field( this.columns.GetNameColumn() ).AsString();
        _row[ StringTable.iv( 1764320117)] = _sourceRow.Field( this.columns.GetEntryDateColumn() ).AsDateTime();
        // The stored price is the sign-adjusted value, while the entry date is read again from the
        // source record.
        _row[ StringTable.iv( 1764319792)] = _price;
        _row[ StringTable.iv( 1764319911)] = _sourceRow.Field( this.columns.GetNumberColumn() ).AsInt32();
        _row[ StringTable.iv( 1764320099)] = _days;
        // The cancel flag can be true only for First and Third records, and only when the status
        // is one of the second and third of the three accepted values.
        bool _cancelFlag = false;
        if ( _type == ReportKind.First || _type == ReportKind.Third )
        {
            if ( _sourceRow.Field( this.columns.GetStatusColumn() ).AsString() == StringTable.iv( 1764326678 )
                    || _sourceRow.Field( this.columns.GetStatusColumn() ).AsString() == StringTable.iv( 1764326670 ) )
            {
                _cancelFlag = true;
            }
        }
        _row[ StringTable.iv( 1764319886)] = _cancelFlag;
        bool _extraFlag = false;
        if ( _type == ReportKind.Fifth )
        {
            // The Fifth kind reads an extra integer field by a fixed name rather than through
            // ColumnNames. Any nonzero value sets the flag.
            _extraFlag = !( _sourceRow.Field( StringTable.iv( 1764336150)).AsInt32() == 0 );
        }
        _row[ StringTable.iv( 1764319924)] = _extraFlag;

        this.GetAdjustmentTable().Rows.Add( _row );
    }

    /// <summary>
    /// Uses the same search and paging as LoadAdjustments. The differences are that includeZero and
    /// periodEnd drive the optional date condition and that records go to AddDetailRow.
    /// </summary>
    private bool LoadDetails( ReportKind _type )
    {
        PeriodRecord _account = null;
        ConditionList _condition;
        QueryResult _row;
        int _offset;
        string[] _conditions, _searchs, _inquirys;
        bool _succeeded = false;

        // 取得種別によって変化する設定をまとめて行う
        this.ConfigureColumns( _type );

        // Pages of 10000 start at _offset and advance until a fetch returns null, restarting for
        // each account.
        int _pageSize = 10000;

        foreach ( PeriodRecord s in this.GetAccounts() )
        {
            _account = s;
            this.currentAccount = _account;
            _pageSize = 10000;
            _offset = 0;

            // 基本の検索条件
            _conditions = new string[ 2 ];
            _conditions[ 0 ] = string.Format( StringTable.iv( 1764294863 ), _account.Number );
            _conditions[ 1 ] = string.Format( StringTable.iv( 1764336301 ), this.columns.GetCodeColumn() );

            // コンディションリスト作成
            _condition = RecordQueries.HashUtil.BuildConditions( _conditions );

            // When includeZero is true, the periodEnd condition is added as one parenthesised
            // group.
            if ( this.GetIncludeZero() )
            {
                _condition.AddAnd();
                _condition.AddOpenParen();

                _inquirys = new string[ 1 ];
                _inquirys[ 0 ] = string.Format( StringTable.iv( 1764336349 ),
                                                this.columns.GetDateColumn(),
                                                RecordQueries.HashUtil.ToDateLiteral( this.GetPeriodEnd() )
                                                );
                RecordQueries.HashUtil.AppendConditions( ref _condition, _inquirys );

                _condition.AddCloseParen();
            }

            _condition.AddAnd();

            _searchs = new string[ 2 ];

            _searchs[ 0 ] = string.Format( StringTable.iv( 1764336334 ), this.columns.GetFilterColumn() );
            _searchs[ 1 ] = string.Format( StringTable.iv( 1764336368 ), this.columns.GetFlagColumn() );
            RecordQueries.HashUtil.AppendConditions( ref _condition, _searchs );

            // As in LoadAdjustments, the Fifth kind gets an extra fixed condition unless the
            // session includes all documents.
            if ( _type == ReportKind.Fifth && !this.GetSession().IncludesAllDocuments() )
            {
                _condition.AddAnd();
                _inquirys = new string[ 1 ];
                _inquirys[ 0 ] = StringTable.iv( 1764336366 );

                RecordQueries.HashUtil.AppendConditions( ref _condition, _inquirys );
            }

            _condition.AddAnd();
            _inquirys = new string[ 1 ];
            _inquirys[ 0 ] = string.Format( StringTable.iv( 1764326852 ),
                                              this.columns.GetTimeColumn(),
                                              RecordQueries.HashUtil.ToDateLiteral( DateTime.MinValue )
                                              );
            RecordQueries.HashUtil.AppendConditions( ref _condition, _inquirys );

            while ( true )
            {
                // Each page comes back positioned on its first record, or as null once no records
                // remain from this offset.
                _row = RecordQueries.FetchFirstRecord( this.GetSession().GetDatabase().GetConnection(),
                                this.columns.GetTableName(),
                                _condition,
                                null, null,
                                _offset,
                                _pageSize );

                if ( _row == null )
                {
                    break;
                }

                do
                {
                    if ( this.GetSession().IsCancelled() )
                    {

                        // 中断
                        break;
                    }

                    // 受信投入
                    this.AddDetailRow( _row, _type );

                } while ( _row.Read() );

                _offset += _pageSize;
            }
        }

        // The result is false only when the session reports cancellation at the end.
        if ( !this.GetSession().IsCancelled() ) { _succeeded = true; }

        return _succeeded;
    }

    //格納
    private void AddDetailRow( QueryResult _sourceRow, ReportKind _type )
    {
        // Filters and adjusts records as AddAdjustmentRow does, but with the kinds' sign rules
        // swapped and limit in place of threshold. It also fills the extra detail columns. The
        // same status check applies to First and Third.
        if ( _type == ReportKind.First || _type == ReportKind.Third )
        {
            if ( _sourceRow.Field( this.columns.GetStatusColumn() ).AsString() != StringTable.iv( 1764336158 )
                        && _sourceRow.Field( this.columns.GetStatusColumn() ).AsString() != StringTable.iv( 1764326678 )
                        && _sourceRow.Field( this.columns.GetStatusColumn() ).AsString() != StringTable.iv( 1764326670 ) )
            {
                return;
            }
        }

        // As before, a non-empty type column switches amount and quantity to the base columns,
        // while the price always comes from the plain amount column.
        bool _is_base = !string.IsNullOrEmpty( _sourceRow.Field( this.columns.GetTypeColumn() ).AsString() );
        DateTime _add_date = _sourceRow.Field( this.columns.GetEntryDateColumn() ).AsDateTime();
        DateTime _add_time = _sourceRow.Field( this.columns.GetTimeColumn() ).AsDateTime();

        decimal _price = Math.Round( _sourceRow.Field( this.columns.GetAmountColumn() ).AsDecimal(), 2 );
        decimal _amount = 0;
        decimal _quantity = 0;
        if ( _is_base )
        {
            _amount = Math.Round( _sourceRow.Field( this.columns.GetBaseAmountColumn() ).AsDecimal(), 2 );
            _quantity = Math.Round( _sourceRow.Field( this.columns.GetBaseQuantityColumn() ).AsDecimal(), 2 );
        }
        else
        {
            _amount = Math.Round( _sourceRow.Field( this.columns.GetAmountColumn() ).AsDecimal(), 2 );
            _quantity = Math.Round( _sourceRow.Field( this.columns.GetQuantityColumn() ).AsDecimal(), 2 );
        }

        bool _addition = _sourceRow.Field( this.columns.GetSignColumn() ).AsBoolean();

        if ( _quantity == 0 )
        {
            return;
        }
        // Here Third and Fifth keep positive quantities and First and Fourth keep negative ones,
        // the reverse of AddAdjustmentRow. For example, a First record with quantity -2, amount 80
        // and the sign flag set becomes quantity 2, keeps amount 80, and so remains in the report.
        if ( _type == ReportKind.Third || _type == ReportKind.Fifth )
        {
            if ( _quantity < 0 ) { return; }
            if ( _addition )
            {
                // 加算の場合は行自体をマイナスにする必要がある
                _amount = _amount * -1;
                _price = _price * -1;
            }
        }
        else
        {
            if ( _quantity > 0 ) { return; }
            if ( _addition )
            {
                _quantity = _quantity * -1;
            }
            else
            {
                _quantity = _quantity * -1;
                _amount = _amount * -1;
                _price = _price * -1;
            }
        }

        // Records with a zero or negative amount at this point are dropped.
        bool _no_ship = _amount <= 0;

        // With a positive limit, a record priced below it is checked for a posting date. A date
        // other than MinValue zeroes the record, and it is then dropped.
        if ( !_no_ship && this.GetLimit() > 0 && _price < this.GetLimit() )
        {
            bool _skip;
            DateTime _postingDate = this.FindPostingDate( this.columns.GetLookupColumn(), _sourceRow.Field( this.columns.GetKeyColumn() ).AsInt32(), this.currentAccount.Number, out _skip );

            if ( _skip ) { return; }

            if ( _postingDate != DateTime.MinValue )
            {
                _no_ship = true;
                _amount = 0;
                _price = 0;
            }
        }

        int _days = 0;

        if ( !_no_ship )
        {
            DateTime _now = DateTime.Now;
            // Whole-day difference between today and the entry date, computed as in
            // AddAdjustmentRow and clamped at 0 below.
            _days = (int) _now.Date.ToOADate() - (int) _add_date.ToOADate();
        }

        if ( _days < 0 ) { _days = 0; }
        if ( _no_ship ) { return; }

        // 行生成
        DataRow _row = this.GetDetailTable().NewRow();
        // The first nine cells are filled exactly as in AddAdjustmentRow. The detail columns
        // follow.
        _row[ StringTable.iv( 1764310478)] = Guid.NewGuid();
        _row[ StringTable.iv( 1764294756)] = _sourceRow.Field( this.columns.GetCodeColumn() ).AsString();
        _row[ StringTable.iv( 1764301950)] = _sourceRow.Field( this.columns.GetNameColumn() ).AsString();
        _row[ StringTable.iv( 1764320117)] = _sourceRow.Field( this.columns.GetEntryDateColumn() ).AsDateTime();
        _row[ StringTable.iv( 1764319792)] = _price;
        _row[ StringTable.iv( 1764319911)] = _sourceRow.Field( this.columns.GetNumberColumn() ).AsInt32();
        _row[ StringTable.iv( 1764320099)] = _days;
        bool _cancelFlag = false;
        if ( _type == ReportKind.First || _type == ReportKind.Third )
        {
            if ( _sourceRow.Field( this.columns.GetStatusColumn() ).AsString() == StringTable.iv( 1764326678 )
                    || _sourceRow.Field( this.columns.GetStatusColumn() ).AsString() == StringTable.iv( 1764326670 ) )
            {
                _cancelFlag = true;
            }
        }
        _row[ StringTable.iv( 1764319886)] = _cancelFlag;
        bool _extraFlag = false;
        if ( _type == ReportKind.Fifth )
        {
            _extraFlag = !( _sourceRow.Field( StringTable.iv( 1764336150)).AsInt32() == 0 );
        }
        _row[ StringTable.iv( 1764319924)] = _extraFlag;

        // The sign-adjusted amount is stored here. It is always positive at this point, because
        // non-positive amounts were dropped above.
        _row[ StringTable.iv( 1764315750)] = _amount;
        _row[ StringTable.iv( 1764308003)] = _sourceRow.Field( this.columns.GetTypeColumn() ).AsString();
        _row[ StringTable.iv( 1764315570)] = _sourceRow.Field( this.columns.GetNoteColumn() ).AsString();

        // The reference cell is preset to an empty string so it never stays DBNull.
        // FormatReference fills it only when the kind configures a reference column.
        _row[ StringTable.iv( 1764315605)] = string.Empty;
        if ( !string.IsNullOrEmpty( this.columns.GetReferenceColumn() ) )
        {
            _row[ StringTable.iv( 1764315605)] = this.FormatReference( _sourceRow.Field( this.columns.GetReferenceColumn() ).AsInt32() );
        }
        // Service and fee are written only when the kind configures those columns; otherwise the
        // cells stay DBNull.
        if ( !string.IsNullOrEmpty( this.columns.GetServiceColumn() ) )
        {
            _row[ StringTable.iv( 1764315557)] = _sourceRow.Field( this.columns.GetServiceColumn() ).AsString();
        }
        if ( !string.IsNullOrEmpty( this.columns.GetFeeColumn() ) )
        {
            _row[ StringTable.iv( 1764315529)] = _sourceRow.Field( this.columns.GetFeeColumn() ).AsDecimal();
        }

        this.GetDetailTable().Rows.Add( _row );
    }

    #endregion

    #region 内部関数

    /// <summary>
    /// Returns an empty string for id 0 or when no record matches. Otherwise it returns one field
    /// of the referenced record, followed by a second field formatted with a StringTable pattern
    /// when that field is non-empty.
    /// </summary>
    private string FormatReference( int _referenceId )
    {
        string _reference = string.Empty;

        if ( _referenceId != 0 )
        {
            // Offset 0 and page size -1 are passed, and only the first record of the result is
            // read.
            QueryResult _row = RecordQueries.FetchFirstRecord( this.GetSession().GetDatabase().GetConnection(),
                              StringTable.iv( 1764336130 ),
                              RecordQueries.HashUtil.BuildConditions(
                                new string[]
                                {
                                    string.Format( StringTable.iv( 1764336176 ), _referenceId )
                                } ),
                              null,
                              null,
                              0,
                              -1
                              );

            if ( _row != null )
            {
                _reference = _row.Field( StringTable.iv( 1764296629)).AsString();

                if ( !string.IsNullOrEmpty( _row.Field( StringTable.iv( 1764336162)).AsString() ) )
                {
                    _reference = _reference + string.Format( StringTable.iv( 1764326054 ),
                                                   _row.Field( StringTable.iv( 1764336162)).AsString()
                                                   );
                }
            }
        }

        return _reference;

    }

    /// <summary>
    /// The pass used by BuildFirstReport. For each account it searches the kind's table between
    /// startDate and endDate and adds one reportTable row per record through AddReportRow. It
    /// returns false only when the session ends up cancelled.
    /// </summary>
    private bool LoadReport( ReportKind _type )
    {
        PeriodRecord _account = null;
        ConditionList _condition;
        QueryResult _row;
        int _offset;
        string[] _conditions, _searchs;

        bool _succeeded = false;

        // 取得種別によって変化する設定をまとめて行う
        this.ConfigureColumns( _type );

        // Same paging scheme as the other passes: pages of 10000 until a fetch returns null.
        int _pageSize = 10000;

        foreach ( PeriodRecord s in this.GetAccounts() )
        {
            _account = s;
            this.currentAccount = _account;
            _pageSize = 10000;
            _offset = 0;

            // 基本の検索条件
            _conditions = new string[ 2 ];
            _conditions[ 0 ] = string.Format( StringTable.iv( 1764294863 ), _account.Number );
            _conditions[ 1 ] = string.Format( StringTable.iv( 1764336301 ), this.columns.GetCodeColumn() );

            // コンディションリスト作成
            _condition = RecordQueries.HashUtil.BuildConditions( _conditions );

            // The filter condition is added only when the kind has a filter column. The Second
            // kind configures none.
            if ( !string.IsNullOrEmpty( this.columns.GetFilterColumn() ) )
            {
                _condition.AddAnd();

                _searchs = new string[ 1 ];
                _searchs[ 0 ] = string.Format( StringTable.iv( 1764336334 ), this.columns.GetFilterColumn() );
                RecordQueries.HashUtil.AppendConditions( ref _condition, _searchs );
            }

            // The start and end date conditions are grouped in parentheses so they act as one term
            // after the AND.
            _condition.AddAnd();
            _condition.AddOpenParen();

            _searchs = new string[ 2 ];
            _searchs[ 0 ] = string.Format( StringTable.iv( 1764336349 ), this.columns.GetDateColumn(), RecordQueries.HashUtil.ToDateLiteral( this.GetStartDate() ) );
            _searchs[ 1 ] = string.Format( StringTable.iv( 1764336209 ), this.columns.GetDateColumn(), RecordQueries.HashUtil.ToDateLiteral( this.GetEndDate() ) );
            RecordQueries.HashUtil.AppendConditions( ref _condition, _searchs );

            _condition.AddCloseParen();

            // Second and First each add their own fixed conditions, chosen by the kind stored in
            // columns by ConfigureColumns.
            if ( this.columns.GetKind() == ReportKind.Second )
            {
                _condition.AddAnd();

                _searchs = new string[ 1 ];

                _searchs[ 0 ] = StringTable.iv( 1764336194 );
                RecordQueries.HashUtil.AppendConditions( ref _condition, _searchs );
            }

            if ( this.columns.GetKind() == ReportKind.First )
            {
                _condition.AddAnd();

                _searchs = new string[ 2 ];

                _searchs[ 0 ] = StringTable.iv( 1764336242 );
                _searchs[ 1 ] = StringTable.iv( 1764336227 );

                RecordQueries.HashUtil.AppendConditions( ref _condition, _searchs );
            }

            while ( true )
            {
                _row = RecordQueries.FetchFirstRecord( this.GetSession().GetDatabase().GetConnection(),
                                this.columns.GetTableName(),
                                _condition,
                                null, null,
                                _offset,
                                _pageSize );

                if ( _row == null )
                {
                    break;
                }

                do
                {
                    if ( this.GetSession().IsCancelled() )
                    {

                        // 中断
                        break;
                    }

                    // 受信投入
                    this.AddReportRow( _row );

                } while ( _row.Read() );

                _offset += _pageSize;
            }
        }

        if ( !this.GetSession().IsCancelled() ) { _succeeded = true; }

        return _succeeded;
    }

    //格納
    private void AddReportRow( QueryResult _sourceRow )
    {
        // Builds one reportTable row from a record. Net and gross come from the writer. The two
        // adjustment columns start at 0 and are filled only for the First kind.
        DataRow dr = this.GetReportTable().NewRow();
        DateTime _date = DateTime.MinValue;
        DateTime _time = DateTime.MinValue;
        // This field is read by a fixed name for every kind, and the flag is true only when it
        // equals 1. ApplyAdjustments passes it on to AmountMath.
        bool _special = _sourceRow.Field( StringTable.iv( 1764309905 ) ).AsInt32() == 1;

        dr[ StringTable.iv( 1764310478)] = Guid.NewGuid();
        dr[ StringTable.iv( 1764294756)] = _sourceRow.Field( this.columns.GetCodeColumn() ).AsString();

        _date = _sourceRow.Field( this.columns.GetDateColumn() ).AsDateTime();
        dr[ StringTable.iv( 1764336020)] = _date;
        // The time flag defaults to true. When the kind has a time column, it is true only for a
        // time other than DateTime.MinValue. The Second kind has no time column, so its rows
        // always get true.
        dr[ StringTable.iv( 1764336057)] = true;
        if ( !string.IsNullOrEmpty( this.columns.GetTimeColumn() ) )
        {
            _time = _sourceRow.Field( this.columns.GetTimeColumn() ).AsDateTime();
            dr[ StringTable.iv( 1764336057)] = _time != DateTime.MinValue;
        }

        dr[ StringTable.iv( 1764319911)] = _sourceRow.Field( this.columns.GetNumberColumn() ).AsInt32();
        dr[ StringTable.iv( 1764301950)] = _sourceRow.Field( this.columns.GetNameColumn() ).AsString();

        // The kind is mapped to a RecordKind, and GetNet and GetGross are read immediately after
        // ComputeTotals for this record.
        this.writer.ComputeTotals( _sourceRow, this.ToRecordKind( this.columns.GetKind() ) );

        dr[ StringTable.iv( 1764336040)] = this.writer.GetNet();
        dr[ StringTable.iv( 1764336092)] = this.writer.GetGross();

        // These zeros stay for every kind except First, where ApplyAdjustments overwrites them.
        dr[ StringTable.iv( 1764336064)] = 0;
        dr[ StringTable.iv( 1764336109)] = 0;

        if ( this.columns.GetKind() == ReportKind.First )
        {
            // The kind's key column ties this record to its detail records in ApplyAdjustments.
            this.ApplyAdjustments( _sourceRow.Field( this.columns.GetKeyColumn() ).AsInt32(), dr, _special );
        }

        this.GetReportTable().Rows.Add( dr );
    }

    /// <summary>
    /// Sums tax and net over every detail record for the current account and the given key. It then
    /// writes the tax total to one column and tax plus net to the other. With no matching records,
    /// both columns are set to 0.
    /// </summary>
    private void ApplyAdjustments( int _key, DataRow _row, bool _special )
    {
        QueryResult _result;
        decimal _tax = 0;
        string[] _search;
        decimal _net = 0;
        decimal _amount = 0;
        Connection _connection = this.GetSession().GetDatabase().GetConnection();
        // The detail table and its key column come from the current ColumnNames, so the First
        // configuration must be active.
        string _table = this.columns.GetDetailTable();

        _search = new string[ 3 ];
        _search[ 0 ] = string.Format( StringTable.iv( 1764294863 ), this.currentAccount.Number );
        _search[ 1 ] = string.Format( StringTable.iv( 1764326852 ), this.columns.GetDetailKeyColumn(), _key );
        _search[ 2 ] = StringTable.iv( 1764335882 );

        // Offset 0 and page size -1 are passed, and every record in the result is visited through
        // Read.
        _result = RecordQueries.FetchFirstRecord( _connection, _table, RecordQueries.HashUtil.BuildConditions( _search ), null, null, 0, -1 );

        if ( _result != null )
        {
            do
            {
                // Each record's amount is negated before it is split into tax and net parts.
                _amount = _result.Field( StringTable.iv( 1764326823 ) ).AsDecimal() * -1;
                // AmountMath.ComputeRounded is called twice per record, in Tax and Net mode, with
                // the record's own mode and rate fields and the special flag. The two results are
                // accumulated separately.
                _tax += AmountMath.ComputeRounded( _amount,
                                                   (Mode) _result.Field( StringTable.iv( 1764326516 ) ).AsInt32(),
                                                   _result.Field( StringTable.iv( 1764335934 ) ).AsDecimal(),
                                                   Mode.Tax,
                                                   _special );
                _net += AmountMath.ComputeRounded( _amount,
                                                   (Mode) _result.Field( StringTable.iv( 1764326516 ) ).AsInt32(),
                                                   _result.Field( StringTable.iv( 1764335934 ) ).AsDecimal(),
                                                   Mode.Net,
                                                   _special );
            } while ( _result.Read() );
        }

        _row[ StringTable.iv( 1764336064)] = _tax;
        _row[ StringTable.iv( 1764336109)] = _tax + _net;
    }

    /// <summary>
    /// Only Second maps to Summary; First and every other kind map to Normal.
    /// </summary>
    private RecordKind ToRecordKind( ReportKind _type )
    {
        switch ( _type )
        {
            case ReportKind.Second:
                return RecordKind.Summary;

            case ReportKind.First:
                return RecordKind.Normal;

            default:
                return RecordKind.Normal;
        }
    }

    /// <summary>
    /// Returns DateTime.MinValue when nothing is found, which the callers treat as no posting date.
    /// It takes the first record of a lookup table, picks a table and date column from that
    /// record's kind field, and reads the date from the row whose id is stored in another field of
    /// the first record.
    /// </summary>
    private DateTime FindPostingDate( string _lookupColumn, int _key, int _accountNumber, out bool _skip )
    {
        string[] _search;
        DateTime _postingDate = DateTime.MinValue;
        _skip = false;

        _search = new string[ 4 ];
        _search[ 0 ] = string.Format( StringTable.iv(1764335917), _lookupColumn );
        _search[ 1 ] = string.Format( StringTable.iv(1764335957), _key );
        _search[ 2 ] = string.Format( StringTable.iv(1764335996), _accountNumber );
        _search[ 3 ] = StringTable.iv(1764335981);

        ConditionList _conditions = RecordQueries.HashUtil.BuildConditions( _search );

        // Because of the descending order, the record read first is the one with the highest value
        // in the order column.
        ColumnSpec _order = new ColumnSpec();
        _order.Add( StringTable.iv(1764335763), FilterOperator.Descending );

        QueryResult _row = RecordQueries.FetchFirstRecord( this.GetSession().GetDatabase().GetConnection(),
                            StringTable.iv(1764335747),
                            _conditions,
                            null,
                            _order,
                            0,
                            -1
                            );

        // No matching lookup record means there is no posting date.
        if ( _row == null )
        {
            return _postingDate;
        }

        string _tableName = string.Empty;
        string _columnName = string.Empty;

        // Only three kind values are recognised, and any other value returns MinValue without a
        // second query. The first two share a date column name but read different tables.
        string _kind = _row.Field( StringTable.iv(1764335792)).AsString();

        if ( _kind == StringTable.iv(1764335776) )
        {
            _tableName = StringTable.iv(1764294773);
            _columnName = StringTable.iv(1764296593);
        }
        else if ( _kind == StringTable.iv(1764294885) )
        {
            _tableName = StringTable.iv(1764294726);
            _columnName = StringTable.iv(1764296593);
        }
        else if ( _kind == StringTable.iv(1764335832) )
        {
            _tableName = StringTable.iv(1764335824);
            _columnName = StringTable.iv(1764335822);
        }
        else
        {
            return _postingDate;
        }

        QueryResult _dateRow = RecordQueries.FetchFirstRecord( this.GetSession().GetDatabase().GetConnection(),
                            _tableName,
                            RecordQueries.HashUtil.BuildConditions(
                                new string[]
                                {
                                    string.Format( StringTable.iv(1764336176),
                                                   _row.Field( StringTable.iv(1764335868)).AsInt32()
                                                   ),
                                }
                                ),
                            null,
                            null,
                            0,
                            -1
                            );

        // A missing target row leaves the result at MinValue.
        if ( _dateRow != null )
        {
            _postingDate = _dateRow.Field( _columnName ).AsDateTime();
        }

        return _postingDate;
    }

    /// <summary>
    /// Sets every field of columns for the given kind. A kind outside the five cases leaves the
    /// previous configuration in place. Empty strings mark columns a kind lacks, and callers test
    /// for them: filter and time in LoadReport and AddReportRow, reference, service and fee in
    /// AddDetailRow.
    /// </summary>
    private void ConfigureColumns( ReportKind _type )
    {
        switch ( _type )
        {
            case ReportKind.First:
                this.columns.SetKind( _type );
                this.columns.SetTableName( StringTable.iv( 1764326634 ) );
                this.columns.SetEnabled( true );
                this.columns.SetKeyColumn( StringTable.iv( 1764326709 ) );
                this.columns.SetDateColumn( StringTable.iv( 1764326425 ) );
                this.columns.SetCodeColumn( StringTable.iv( 1764294756 ) );
                this.columns.SetNumberColumn( StringTable.iv( 1764335853 ) );
                this.columns.SetFilterColumn( StringTable.iv( 1764326441 ) );
                this.columns.SetTypeColumn( StringTable.iv( 1764308003 ) );
                this.columns.SetAmountColumn( StringTable.iv( 1764335645 ) );
                this.columns.SetBaseAmountColumn( StringTable.iv( 1764335629 ) );
                this.columns.SetTimeColumn( StringTable.iv( 1764336057 ) );
                this.columns.SetNameColumn( StringTable.iv( 1764326457 ) );
                this.columns.SetSignColumn( StringTable.iv( 1764335678 ) );
                this.columns.SetFlagColumn( StringTable.iv( 1764296508 ) );
                this.columns.SetStatusColumn( StringTable.iv( 1764326683 ) );
                this.columns.SetDetailTable( StringTable.iv( 1764326486 ) );
                this.columns.SetDetailKeyColumn( StringTable.iv( 1764326709 ) );
                this.columns.SetEntryDateColumn( StringTable.iv( 1764320117 ) );
                this.columns.SetBaseQuantityColumn( StringTable.iv( 1764296608 ) );
                this.columns.SetQuantityColumn( StringTable.iv( 1764335661 ) );
                this.columns.SetLookupColumn( StringTable.iv( 1764326929 ) );
                this.columns.SetNoteColumn( StringTable.iv( 1764294795 ) );
                this.columns.SetReferenceColumn( StringTable.iv( 1764335710 ) );
                this.columns.SetServiceColumn( StringTable.iv( 1764315557 ) );
                this.columns.SetFeeColumn( StringTable.iv( 1764335695 ) );
                return;

            // Second is used only by LoadReport. It leaves filter, time, sign, flag, status, entry
            // date and lookup empty, and maps to the Summary record kind in AddReportRow.
            case ReportKind.Second:
                this.columns.SetKind( _type );
                this.columns.SetTableName( StringTable.iv( 1764311967 ) );
                this.columns.SetEnabled( true );
                this.columns.SetKeyColumn( StringTable.iv( 1764311999 ) );
                this.columns.SetDateColumn( StringTable.iv( 1764299574 ) );
                this.columns.SetCodeColumn( StringTable.iv( 1764311950 ) );
                this.columns.SetNumberColumn( StringTable.iv( 1764335728 ) );
                this.columns.SetFilterColumn( string.Empty );
                this.columns.SetTypeColumn( StringTable.iv( 1764308003 ) );
                this.columns.SetAmountColumn( StringTable.iv( 1764296657 ) );
                this.columns.SetBaseAmountColumn( StringTable.iv( 1764335726 ) );
                this.columns.SetTimeColumn( string.Empty );
                this.columns.SetNameColumn( StringTable.iv( 1764326457 ) );
                this.columns.SetSignColumn( string.Empty );
                this.columns.SetFlagColumn( string.Empty );
                this.columns.SetStatusColumn( string.Empty );
                this.columns.SetDetailTable( StringTable.iv( 1764312027 ) );
                this.columns.SetDetailKeyColumn( StringTable.iv( 1764311999 ) );
                this.columns.SetEntryDateColumn( string.Empty );
                this.columns.SetBaseQuantityColumn( StringTable.iv( 1764335726 ) );
                this.columns.SetQuantityColumn( StringTable.iv( 1764296657 ) );
                this.columns.SetLookupColumn( string.Empty );
                this.columns.SetNoteColumn( StringTable.iv( 1764311982 ) );
                this.columns.SetReferenceColumn( string.Empty );
                this.columns.SetServiceColumn( string.Empty );
                this.columns.SetFeeColumn( string.Empty );
                return;

            // Third differs from First in its table, number, name, detail table, lookup and
            // reference names. Both keep a status column for the status check in the row methods.
            case ReportKind.Third:
                this.columns.SetKind( _type );
                this.columns.SetTableName( StringTable.iv( 1764326651 ) );
                this.columns.SetEnabled( true );
                this.columns.SetKeyColumn( StringTable.iv( 1764326709 ) );
                this.columns.SetDateColumn( StringTable.iv( 1764326425 ) );
                this.columns.SetCodeColumn( StringTable.iv( 1764294756 ) );
                this.columns.SetNumberColumn( StringTable.iv( 1764337566 ) );
                this.columns.SetFilterColumn( StringTable.iv( 1764326441 ) );
                this.columns.SetTypeColumn( StringTable.iv( 1764308003 ) );
                this.columns.SetAmountColumn( StringTable.iv( 1764335645 ) );
                this.columns.SetBaseAmountColumn( StringTable.iv( 1764335629 ) );
                this.columns.SetTimeColumn( StringTable.iv( 1764336057 ) );
                this.columns.SetNameColumn( StringTable.iv( 1764326409 ) );
                this.columns.SetSignColumn( StringTable.iv( 1764335678 ) );
                this.columns.SetFlagColumn( StringTable.iv( 1764296508 ) );
                this.columns.SetStatusColumn( StringTable.iv( 1764326683 ) );
                this.columns.SetDetailTable( StringTable.iv( 1764326439 ) );
                this.columns.SetDetailKeyColumn( StringTable.iv( 1764326709 ) );
                this.columns.SetEntryDateColumn( StringTable.iv( 1764320117 ) );
                this.columns.SetBaseQuantityColumn( StringTable.iv( 1764296608 ) );
                this.columns.SetQuantityColumn( StringTable.iv( 1764335661 ) );
                this.columns.SetLookupColumn( StringTable.iv( 1764326922 ) );
                this.columns.SetNoteColumn( StringTable.iv( 1764294795 ) );
                this.columns.SetReferenceColumn( StringTable.iv( 1764337550 ) );
                this.columns.SetServiceColumn( StringTable.iv( 1764315557 ) );
                this.columns.SetFeeColumn( StringTable.iv( 1764335695 ) );
                return;

            // Fourth and Fifth share most names but differ in table, detail table and lookup
            // column. Neither has a status column, and the row methods check status only for First
            // and Third.
            case ReportKind.Fourth:
                this.columns.SetKind( _type );
                this.columns.SetTableName( StringTable.iv( 1764337599 ) );
                this.columns.SetEnabled( true );
                this.columns.SetKeyColumn( StringTable.iv( 1764326709 ) );
                this.columns.SetDateColumn( StringTable.iv( 1764337582 ) );
                this.columns.SetCodeColumn( StringTable.iv( 1764294756 ) );
                this.columns.SetNumberColumn( StringTable.iv( 1764337628 ) );
                this.columns.SetFilterColumn( StringTable.iv( 1764300269 ) );
                this.columns.SetTypeColumn( StringTable.iv( 1764308003 ) );
                this.columns.SetAmountColumn( StringTable.iv( 1764337610 ) );
                this.columns.SetBaseAmountColumn( StringTable.iv( 1764335629 ) );
                this.columns.SetTimeColumn( StringTable.iv( 1764337656 ) );
                this.columns.SetNameColumn( StringTable.iv( 1764337654 ) );
                this.columns.SetSignColumn( StringTable.iv( 1764337636 ) );
                this.columns.SetFlagColumn( StringTable.iv( 1764296508 ) );
                this.columns.SetStatusColumn( string.Empty );
                this.columns.SetDetailTable( StringTable.iv( 1764337425 ) );
                this.columns.SetDetailKeyColumn( StringTable.iv( 1764337408 ) );
                this.columns.SetEntryDateColumn( StringTable.iv( 1764337468 ) );
                this.columns.SetBaseQuantityColumn( StringTable.iv( 1764296608 ) );
                this.columns.SetQuantityColumn( StringTable.iv( 1764296657 ) );
                this.columns.SetLookupColumn( StringTable.iv( 1764337449 ) );
                this.columns.SetNoteColumn( StringTable.iv( 1764294795 ) );
                this.columns.SetReferenceColumn( StringTable.iv( 1764337550 ) );
                this.columns.SetServiceColumn( StringTable.iv( 1764337442 ) );
                this.columns.SetFeeColumn( StringTable.iv( 1764337503 ) );
                return;

            case ReportKind.Fifth:
                this.columns.SetKind( _type );
                this.columns.SetTableName( StringTable.iv( 1764337485 ) );
                this.columns.SetEnabled( true );
                this.columns.SetKeyColumn( StringTable.iv( 1764326709 ) );
                this.columns.SetDateColumn( StringTable.iv( 1764337582 ) );
                this.columns.SetCodeColumn( StringTable.iv( 1764294756 ) );
                this.columns.SetNumberColumn( StringTable.iv( 1764337628 ) );
                this.columns.SetFilterColumn( StringTable.iv( 1764300269 ) );
                this.columns.SetTypeColumn( StringTable.iv( 1764308003 ) );
                this.columns.SetAmountColumn( StringTable.iv( 1764337610 ) );
                this.columns.SetBaseAmountColumn( StringTable.iv( 1764335629 ) );
                this.columns.SetTimeColumn( StringTable.iv( 1764337656 ) );
                this.columns.SetNameColumn( StringTable.iv( 1764337654 ) );
                this.columns.SetSignColumn( StringTable.iv( 1764337636 ) );
                this.columns.SetFlagColumn( StringTable.iv( 1764296508 ) );
                this.columns.SetStatusColumn( string.Empty );
                this.columns.SetDetailTable( StringTable.iv( 1764337531 ) );
                this.columns.SetDetailKeyColumn( StringTable.iv( 1764337408 ) );
                this.columns.SetEntryDateColumn( StringTable.iv( 1764337468 ) );
                this.columns.SetBaseQuantityColumn( StringTable.iv( 1764296608 ) );
                this.columns.SetQuantityColumn( StringTable.iv( 1764296657 ) );
                this.columns.SetLookupColumn( StringTable.iv( 1764337514 ) );
                this.columns.SetNoteColumn( StringTable.iv( 1764294795 ) );
                this.columns.SetReferenceColumn( StringTable.iv( 1764335710 ) );
                this.columns.SetServiceColumn( StringTable.iv( 1764337442 ) );
                this.columns.SetFeeColumn( StringTable.iv( 1764337503 ) );
                return;

            default:
                return;
        }
    }

    /// <summary>
    /// Creates the three output tables with their column sets. The row methods assign cells by
    /// these same names, so the two must stay in step.
    /// </summary>
    private void InitializeTables()
    {
        this.SetReportTable( new DataTable( StringTable.iv( 1764299241 ) ) );
        this.GetReportTable().Columns.Add( StringTable.iv( 1764310478 ), typeof( Guid ) );
        this.GetReportTable().Columns.Add( StringTable.iv( 1764336020 ), typeof( DateTime ) );
        this.GetReportTable().Columns.Add( StringTable.iv( 1764294756 ), typeof( string ) );
        this.GetReportTable().Columns.Add( StringTable.iv( 1764336057 ), typeof( bool ) );
        this.GetReportTable().Columns.Add( StringTable.iv( 1764319911 ), typeof( int ) );
        this.GetReportTable().Columns.Add( StringTable.iv( 1764301950 ), typeof( string ) );
        this.GetReportTable().Columns.Add( StringTable.iv( 1764336040 ), typeof( decimal ) );
        this.GetReportTable().Columns.Add( StringTable.iv( 1764336092 ), typeof( decimal ) );
        this.GetReportTable().Columns.Add( StringTable.iv( 1764336064 ), typeof( decimal ) );
        this.GetReportTable().Columns.Add( StringTable.iv( 1764336109 ), typeof( decimal ) );
        // reportTable's primary key is its Guid and date columns. Every row gets a new Guid, so
        // added rows never collide on the key.
        DataColumn[] _keys = new DataColumn[ 2 ];
        _keys[ 0 ] = this.GetReportTable().Columns[ StringTable.iv( 1764310478 ) ];
        _keys[ 1 ] = this.GetReportTable().Columns[ StringTable.iv( 1764336020 ) ];
        this.GetReportTable().PrimaryKey = _keys;
        this.SetResultsReady( false );

        // The adjustment table has the nine columns that AddAdjustmentRow fills.
        this.SetAdjustmentTable( new DataTable( StringTable.iv( 1764337507 ) ) );
        this.GetAdjustmentTable().Columns.Add( StringTable.iv( 1764310478 ), typeof( Guid ) );
        this.GetAdjustmentTable().Columns.Add( StringTable.iv( 1764294756 ), typeof( string ) );
        this.GetAdjustmentTable().Columns.Add( StringTable.iv( 1764301950 ), typeof( string ) );
        this.GetAdjustmentTable().Columns.Add( StringTable.iv( 1764320117 ), typeof( DateTime ) );
        this.GetAdjustmentTable().Columns.Add( StringTable.iv( 1764319792 ), typeof( decimal ) );
        this.GetAdjustmentTable().Columns.Add( StringTable.iv( 1764319911 ), typeof( int ) );
        this.GetAdjustmentTable().Columns.Add( StringTable.iv( 1764320099 ), typeof( int ) );
        this.GetAdjustmentTable().Columns.Add( StringTable.iv( 1764319886 ), typeof( bool ) );
        this.GetAdjustmentTable().Columns.Add( StringTable.iv( 1764319924 ), typeof( bool ) );
        this.SetAdjustmentsReady( false );

        // The detail table repeats those nine columns and adds six more, which AddDetailRow fills.
        this.SetDetailTable( new DataTable( StringTable.iv( 1764337298 ) ) );
        this.GetDetailTable().Columns.Add( StringTable.iv( 1764310478 ), typeof( Guid ) );
        this.GetDetailTable().Columns.Add( StringTable.iv( 1764294756 ), typeof( string ) );
        this.GetDetailTable().Columns.Add( StringTable.iv( 1764301950 ), typeof( string ) );
        this.GetDetailTable().Columns.Add( StringTable.iv( 1764320117 ), typeof( DateTime ) );
        this.GetDetailTable().Columns.Add( StringTable.iv( 1764319792 ), typeof( decimal ) );
        this.GetDetailTable().Columns.Add( StringTable.iv( 1764319911 ), typeof( int ) );
        this.GetDetailTable().Columns.Add( StringTable.iv( 1764320099 ), typeof( int ) );
        this.GetDetailTable().Columns.Add( StringTable.iv( 1764319886 ), typeof( bool ) );
        this.GetDetailTable().Columns.Add( StringTable.iv( 1764319924 ), typeof( bool ) );
        this.GetDetailTable().Columns.Add( StringTable.iv( 1764315750 ), typeof( decimal ) );
        this.GetDetailTable().Columns.Add( StringTable.iv( 1764308003 ), typeof( string ) );
        this.GetDetailTable().Columns.Add( StringTable.iv( 1764315570 ), typeof( string ) );
        this.GetDetailTable().Columns.Add( StringTable.iv( 1764315605 ), typeof( string ) );
        this.GetDetailTable().Columns.Add( StringTable.iv( 1764315557 ), typeof( string ) );
        this.GetDetailTable().Columns.Add( StringTable.iv( 1764315529 ), typeof( decimal ) );
        this.SetIsDetailed( false );
    }

    #endregion

    private sealed partial class ColumnNames
    {
        /// <summary>
        /// Kind last applied by ConfigureColumns; LoadReport and AddReportRow branch on it.
        /// </summary>
        private ReportGenerator.ReportKind kind;
        private string tableName;
        private bool isEnabled;
        /// <summary>
        /// The key read from each record, passed to FindPostingDate and ApplyAdjustments.
        /// </summary>
        private string keyColumn;
        private string dateColumn;
        private string codeColumn;
        private string numberColumn;
        /// <summary>
        /// An empty filter column makes LoadReport omit its filter condition.
        /// </summary>
        private string filterColumn;
        private string typeColumn;
        private string amountColumn;
        private string baseAmountColumn;
        /// <summary>
        /// An empty time column makes AddReportRow keep the default true time flag.
        /// </summary>
        private string timeColumn;
        private string nameColumn;
        private string signColumn;
        private string flagColumn;
        private string statusColumn;
        private string entryDateColumn;
        private string baseQuantityColumn;
        private string quantityColumn;
        /// <summary>
        /// Becomes the first search condition in FindPostingDate.
        /// </summary>
        private string lookupColumn;
        private string noteColumn;
        /// <summary>
        /// When empty, AddDetailRow leaves the reference cell as an empty string.
        /// </summary>
        private string referenceColumn;
        private string serviceColumn;
        private string feeColumn;
        /// <summary>
        /// Table read by ApplyAdjustments, together with the key column below.
        /// </summary>
        private string detailTable;
        private string detailKeyColumn;
    }
}
