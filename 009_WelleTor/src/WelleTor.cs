using System;
using System.Windows.Forms;
using System.Data;
using System.Runtime.CompilerServices;
using System.Resources;
using System.CodeDom.Compiler;
using System.Xml.Serialization;
using System.Data.SqlClient;
using System.Threading;
using Rdl;
namespace WelleTor
{
    public enum BELLARIAThemes
    {
        Gray,
        Red,
        Blue,
        Green
    }

    public enum FileType
    {
        CSV,
        PDF,
        XLS,
        HTML,
        DOC,
        Excel_CSV = CSV,
        Excel_XLS = XLS,
        Excel_XLSX = 5
    }

    public enum RequestedAction
    {
        Export,
        Print,
        PrintPreview,
        None
    }

    public enum TextMode
    {
        HeaderTextbox,
        Textbox,
        TablixHeaderRowCell,
        TablixRowCell,
        None,
        Header = HeaderTextbox
    }

    public enum RenderState
    {
        Started,
        Completed,
        NotStarted,
        Rendering
    }
}

namespace Rdl
{
    [Serializable()]
	[XmlType(AnonymousType = true, Namespace = "http://schemas.microsoft.com/sqlserver/reporting/2008/01/reportdefinition")]
	[GeneratedCode("xsd", "2.0.50727.3038")]
	public enum BackgroundImageTypeSource
	{
		External,
		Embedded,
		Database
	}

	[Serializable()]
	[XmlType(AnonymousType = true, Namespace = "http://schemas.microsoft.com/sqlserver/reporting/2008/01/reportdefinition")]
	[GeneratedCode("xsd", "2.0.50727.3038")]
	public enum ChartDataPointTypeDataElementOutput
	{
		Output,
		NoOutput,
		ContentsOnly
	}

	[Serializable()]
	[XmlType(AnonymousType = true, Namespace = "http://schemas.microsoft.com/sqlserver/reporting/2008/01/reportdefinition")]
	[GeneratedCode("xsd", "2.0.50727.3038")]
	public enum ChartDerivedSeriesTypeDerivedSeriesFormula
	{
		RuningTotal,
		RuningAverage,
		MoneyFlow,
		OnBalanceVolume,
		NegativeVoluneIndex,
		PositiveVolumeIndex,
		PriceVolumeTrend,
		AccumulationDistribution,
		Forecasting,
		StandardDeviation,
		AverageTruerance,
		EaseOfMovement,
		MassIndex,
		Performance,
		RateOfChange,
		RelativeStrengthIndex,
		TRIX,
		MACD,
		CommodityChannelIndex,
		TTestEqualVariances,
		TTestUnequalVariances,
		TTestPaired,
		ZTest,
		FTest,
		Covariance,
		Correlation,
		Anova,
		TDistribution,
		FDistribution,
		NormalDistribution,
		InverseTDistribution,
		InverseFDistribution,
		InverseNormalDistribution,
		Mean,
		Variance,
		Median,
		BetaFunction,
		GammaFunction,
		MovingAverage,
		ExponentialMovingAverage,
		TriangularMovingAverage,
		WeightedMovingAverage,
		BollingerBands,
		MedianPrice,
		TypicalPrice,
		WeightedClose,
		Envelopes,
		StochasticIndicator,
		ChaikinOscillator,
		DetrendedPriceOscillator,
		VolatilityChankins,
		VolumeOscillator,
		WilliansR
	}

	[Serializable()]
	[XmlType(AnonymousType = true, Namespace = "http://schemas.microsoft.com/sqlserver/reporting/2008/01/reportdefinition")]
	[GeneratedCode("xsd", "2.0.50727.3038")]
	public enum ChartLegendColumnTypeColumnType
	{
		Text,
		SeriesSymbol
	}

	[Serializable()]
	[XmlType(AnonymousType = true, Namespace = "http://schemas.microsoft.com/sqlserver/reporting/2008/01/reportdefinition")]
	[GeneratedCode("xsd", "2.0.50727.3038")]
	public enum ChartMemberTypeDataElementOutput
	{
		Output,
		NoOutput,
		ContentsOnly,
		Auto
	}

	[Serializable()]
	[XmlType(AnonymousType = true, Namespace = "http://schemas.microsoft.com/sqlserver/reporting/2008/01/reportdefinition")]
	[GeneratedCode("xsd", "2.0.50727.3038")]
	public enum ChartTypeCodeLanguage
	{
		[XmlEnum("CSharp ")]
		CSharp,
		VB
	}

	[Serializable()]
	[XmlType(AnonymousType = true, Namespace = "http://schemas.microsoft.com/sqlserver/reporting/2008/01/reportdefinition")]
	[GeneratedCode("xsd", "2.0.50727.3038")]
	public enum ChartTypeDataElementOutput
	{
		Output,
		NoOutput,
		ContentsOnly,
		Auto
	}

	[Serializable()]
	[XmlType(AnonymousType = true, Namespace = "http://schemas.microsoft.com/sqlserver/reporting/2008/01/reportdefinition")]
	[GeneratedCode("xsd", "2.0.50727.3038")]
	public enum CustomReportItemTypeDataElementOutput
	{
		Output,
		NoOutput,
		ContentsOnly,
		Auto
	}

	[Serializable()]
	[XmlType(AnonymousType = true, Namespace = "http://schemas.microsoft.com/sqlserver/reporting/2008/01/reportdefinition")]
	[GeneratedCode("xsd", "2.0.50727.3038")]
	public enum DataSetTypeAccentSensitivity
	{
		True,
		False,
		Auto
	}

	[Serializable()]
	[XmlType(AnonymousType = true, Namespace = "http://schemas.microsoft.com/sqlserver/reporting/2008/01/reportdefinition")]
	[GeneratedCode("xsd", "2.0.50727.3038")]
	public enum DataSetTypeCaseSensitivity
	{
		True,
		False,
		Auto
	}

	[Serializable()]
	[XmlType(AnonymousType = true, Namespace = "http://schemas.microsoft.com/sqlserver/reporting/2008/01/reportdefinition")]
	[GeneratedCode("xsd", "2.0.50727.3038")]
	public enum DataSetTypeInterpretSubtotalsAsDetails
	{
		True,
		False,
		Auto
	}

	[Serializable()]
	[XmlType(AnonymousType = true, Namespace = "http://schemas.microsoft.com/sqlserver/reporting/2008/01/reportdefinition")]
	[GeneratedCode("xsd", "2.0.50727.3038")]
	public enum DataSetTypeKanatypeSensitivity
	{
		True,
		False,
		Auto
	}

	[Serializable()]
	[XmlType(AnonymousType = true, Namespace = "http://schemas.microsoft.com/sqlserver/reporting/2008/01/reportdefinition")]
	[GeneratedCode("xsd", "2.0.50727.3038")]
	public enum DataSetTypeWidthSensitivity
	{
		True,
		False,
		Auto
	}

	[Serializable()]
	[XmlType(Namespace = "http://schemas.microsoft.com/sqlserver/reporting/2008/01/reportdefinition")]
	[GeneratedCode("xsd", "2.0.50727.3038")]
	public enum EvaluationModeType
	{
		Auto,
		Constant
	}

	[Serializable()]
	[XmlType(AnonymousType = true, Namespace = "http://schemas.microsoft.com/sqlserver/reporting/2008/01/reportdefinition")]
	[GeneratedCode("xsd", "2.0.50727.3038")]
	public enum FilterTypeOperator
	{
		Equal,
		Like,
		NotEqual,
		GreaterThan,
		GreaterThanOrEqual,
		LessThan,
		LessThanOrEqual,
		TopN,
		BottomN,
		TopPercent,
		BottomPercent,
		In,
		Between
	}

	[Serializable()]
	[XmlType(AnonymousType = true, Namespace = "http://schemas.microsoft.com/sqlserver/reporting/2008/01/reportdefinition")]
	[GeneratedCode("xsd", "2.0.50727.3038")]
	public enum GaugeInputValueTypeDataElementOutput
	{
		Output,
		NoOutput
	}

	[Serializable()]
	[XmlType(AnonymousType = true, Namespace = "http://schemas.microsoft.com/sqlserver/reporting/2008/01/reportdefinition")]
	[GeneratedCode("xsd", "2.0.50727.3038")]
	public enum GaugePanelTypeDataElementOutput
	{
		Output,
		NoOutput,
		ContentsOnly,
		Auto
	}

	[Serializable()]
	[XmlType(AnonymousType = true, Namespace = "http://schemas.microsoft.com/sqlserver/reporting/2008/01/reportdefinition")]
	[GeneratedCode("xsd", "2.0.50727.3038")]
	public enum GroupTypeDataElementOutput
	{
		Output,
		NoOutput,
		ContentsOnly
	}

	[Serializable()]
	[XmlType(AnonymousType = true, Namespace = "http://schemas.microsoft.com/sqlserver/reporting/2008/01/reportdefinition")]
	[GeneratedCode("xsd", "2.0.50727.3038")]
	public enum ImageTypeDataElementOutput
	{
		Output,
		NoOutput,
		ContentsOnly,
		Auto
	}

	[Serializable()]
	[XmlType(AnonymousType = true, Namespace = "http://schemas.microsoft.com/sqlserver/reporting/2008/01/reportdefinition")]
	[GeneratedCode("xsd", "2.0.50727.3038")]
	public enum ImageTypeSizing
	{
		AutoSize,
		Fit,
		FitProportional,
		Clip
	}

	[Serializable()]
	[XmlType(AnonymousType = true, Namespace = "http://schemas.microsoft.com/sqlserver/reporting/2008/01/reportdefinition")]
	[GeneratedCode("xsd", "2.0.50727.3038")]
	public enum ImageTypeSource
	{
		External,
		Embedded,
		Database
	}

	[Serializable()]
	[XmlType(Namespace = "http://schemas.microsoft.com/sqlserver/reporting/2008/01/reportdefinition", IncludeInSchema = false)]
	[GeneratedCode("xsd", "2.0.50727.3038")]
	public enum ItemChoiceType
	{
		[XmlEnum("##any:")]
		Item,
		Source,
		Value
	}

	[Serializable()]
	[XmlType(Namespace = "http://schemas.microsoft.com/sqlserver/reporting/2008/01/reportdefinition", IncludeInSchema = false)]
	[GeneratedCode("xsd", "2.0.50727.3038")]
	public enum ItemsChoiceType
	{
		[XmlEnum("##any:")]
		Item,
		ConnectString,
		DataProvider,
		IntegratedSecurity,
		Prompt
	}

	[Serializable()]
	[XmlType(Namespace = "http://schemas.microsoft.com/sqlserver/reporting/2008/01/reportdefinition", IncludeInSchema = false)]
	[GeneratedCode("xsd", "2.0.50727.3038")]
	public enum ItemsChoiceType1
	{
		[XmlEnum("##any:")]
		Item,
		CommandText,
		CommandType,
		DataSourceName,
		QueryParameters,
		Timeout
	}

	[Serializable()]
	[XmlType(Namespace = "http://schemas.microsoft.com/sqlserver/reporting/2008/01/reportdefinition", IncludeInSchema = false)]
	[GeneratedCode("xsd", "2.0.50727.3038")]
	public enum ItemsChoiceType10
	{
		[XmlEnum("##any:")]
		Item,
		ActionInfo,
		Bookmark,
		CustomProperties,
		DataElementName,
		DataElementOutput,
		DocumentMapLabel,
		Height,
		KeepTogether,
		Left,
		LinkToChild,
		OmitBorderOnPageBreak,
		PageBreak,
		RepeatWith,
		ReportItems,
		Style,
		ToolTip,
		Top,
		Visibility,
		Width,
		ZIndex
	}

	[Serializable()]
	[XmlType(Namespace = "http://schemas.microsoft.com/sqlserver/reporting/2008/01/reportdefinition", IncludeInSchema = false)]
	[GeneratedCode("xsd", "2.0.50727.3038")]
	public enum ItemsChoiceType11
	{
		[XmlEnum("##any:")]
		Item,
		ActionInfo,
		Label,
		MarkupType,
		Style,
		ToolTip,
		Value
	}

	[Serializable()]
	[XmlType(Namespace = "http://schemas.microsoft.com/sqlserver/reporting/2008/01/reportdefinition", IncludeInSchema = false)]
	[GeneratedCode("xsd", "2.0.50727.3038")]
	public enum ItemsChoiceType12
	{
		[XmlEnum("##any:")]
		Item,
		HangingIndent,
		LeftIndent,
		ListLevel,
		ListStyle,
		RightIndent,
		SpaceAfter,
		SpaceBefore,
		Style,
		TextRuns
	}

	[Serializable()]
	[XmlType(Namespace = "http://schemas.microsoft.com/sqlserver/reporting/2008/01/reportdefinition", IncludeInSchema = false)]
	[GeneratedCode("xsd", "2.0.50727.3038")]
	public enum ItemsChoiceType13
	{
		[XmlEnum("##any:")]
		Item,
		SortExpression,
		SortExpressionScope,
		SortTarget
	}

	[Serializable()]
	[XmlType(Namespace = "http://schemas.microsoft.com/sqlserver/reporting/2008/01/reportdefinition", IncludeInSchema = false)]
	[GeneratedCode("xsd", "2.0.50727.3038")]
	public enum ItemsChoiceType14
	{
		[XmlEnum("##any:")]
		Item,
		ActionInfo,
		Bookmark,
		CanGrow,
		CanShrink,
		CustomProperties,
		DataElementName,
		DataElementOutput,
		DataElementStyle,
		DocumentMapLabel,
		Height,
		HideDuplicates,
		KeepTogether,
		Left,
		Paragraphs,
		RepeatWith,
		Style,
		ToggleImage,
		ToolTip,
		Top,
		UserSort,
		Visibility,
		Width,
		ZIndex
	}
}
