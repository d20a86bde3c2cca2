/*
 * Splits a container's width among grid columns and writes each item's ActualWidth.
 * CalculateColumnsWidth first totals what the columns ask for. ColumnsLayoutCalculatorInfo then
 * derives a scale ratio and a share for columns without a finite Width. Finally floored widths are
 * assigned, and the last column takes the space left over. ModifyOneColumnWidth keeps one column
 * fixed and lays the rest out in what remains. Every list element must implement
 * ILayoutCalculatorItem for the foreach casts.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace DevExpress.Mobile.DataGrid.Internal {
	public class ColumnsLayoutCalculator {
		/// <summary>
		/// Example: container 300, column A with Width 100, column B with NaN Width and MinWidth
		/// 50. The required width is 150, so Ratio is 1 and B gets 300 - 100 = 200. In a 120
		/// container, Ratio becomes (120 - 50) / 100 = 0.7, so A gets 70 and B keeps its MinWidth
		/// of 50.
		/// </summary>
		public static void CalculateColumnsWidth(IList columns, double containerWidth) {
			ColumnsLayoutCalculatorInfo info = CalculateInfo(columns);
			info.CalculateRatio(containerWidth);
			SetWidthForColumns(columns, info, containerWidth);
		}
		public static void ModifyOneColumnWidth(ILayoutCalculatorItem column, IList columns, double containerWidth, bool fixIncorrectWidth) {
			// This groups as (fixIncorrectWidth && below MinWidth) || not finite. A NaN or
			// infinite Width is therefore reset to the sanitized MinWidth even when
			// fixIncorrectWidth is false.
			if(fixIncorrectWidth && column.Width < GetCorrectDoubleValue(column.MinWidth) || !IsCorrectValue(column.Width)) {
				column.Width = GetCorrectDoubleValue(column.MinWidth);
			}
			double currentColumnWidth = Math.Max(column.Width, column.MinWidth);
			column.ActualWidth = currentColumnWidth;
			List<ILayoutCalculatorItem> otherColumns = new List<ILayoutCalculatorItem>();
			for(int i = 0; i < columns.Count; i++) {
				if(columns[i] != column) {
					otherColumns.Add(columns[i] as ILayoutCalculatorItem);
				}
			}
			double otherColumnsContainerWidth = containerWidth - currentColumnWidth;
			CalculateColumnsWidth(otherColumns, otherColumnsContainerWidth);
			double otherColumnsTotalWidth = 0;
			for(int i = 0; i < otherColumns.Count; i++) {
				otherColumnsTotalWidth += otherColumns[i].ActualWidth;
			}
			// If the other columns still overflow their space, this column gives up the excess.
			// With a 300 container, this column at 200, and others totalling 150 in the remaining
			// 100, it ends at 150. Only ActualWidth shrinks; Width is unchanged.
			if(otherColumnsTotalWidth > otherColumnsContainerWidth) {
				column.ActualWidth = currentColumnWidth - (otherColumnsTotalWidth - otherColumnsContainerWidth);
			}
		}
		public static double SetDefaultWidthToColumnsAndReturnTotalWidth(IList columns, double defaultValue) {
			double totalWidth = 0;
			foreach(ILayoutCalculatorItem column in columns) {
				// NaN means unset and takes the default. Any other Width is used as is, without
				// applying MinWidth.
				if(double.IsNaN(column.Width)) {
					column.ActualWidth = defaultValue;
				} else {
					column.ActualWidth = column.Width;
				}
				totalWidth += column.ActualWidth;
			}
			return totalWidth;
		}
		static double GetCorrectDoubleValue(double value) {
			if(!IsCorrectValue(value) || value < 0) {
				return 0;
			}
			return value;
		}
		static bool IsCorrectValue(double value) {
			return !double.IsInfinity(value) && !double.IsNaN(value);
		}
		static ColumnsLayoutCalculatorInfo CalculateInfo(IList columns) {
			ColumnsLayoutCalculatorInfo info = new ColumnsLayoutCalculatorInfo();
			foreach(ILayoutCalculatorItem column in columns) {
				if(!IsCorrectValue(column.Width)) {
					info.ColumnsWithoutWidthCount++;
					double correctMinWidth = GetCorrectDoubleValue(column.MinWidth);
					info.RequiredWidth += correctMinWidth;
					info.MinSumColumnsWithoutWidth += correctMinWidth;
				} else {
					double correctWidth = GetCorrectDoubleValue(column.Width < column.MinWidth ? column.MinWidth : column.Width);
					info.MaxSumColumnsWithWidths += correctWidth;
					info.RequiredWidth += correctWidth;
				}
			}
			return info;
		}
		static void SetWidthForColumns(IList columns, ColumnsLayoutCalculatorInfo info, double containerWidth) {
			double currentColumnRight = 0;
			double columnWidth = 0;
			int columnCounter = 0;
			int columnCount = columns.Count;
			foreach(ILayoutCalculatorItem column in columns) {
				if(!IsCorrectValue(column.Width)) {
					columnWidth = Math.Floor(Math.Max(GetCorrectDoubleValue(column.MinWidth), info.WidthForColumnsWithoutWidth));
				} else {
					columnWidth = Math.Floor(Math.Max(column.MinWidth, column.Width * info.Ratio));
				}
				// The last column takes the larger of its own width and the space left, so the
				// pixels dropped by Math.Floor go to it. It is never narrowed, so the total can
				// exceed the container.
				if(columnCounter == columnCount - 1) {
					double actualLastColumnWidth = containerWidth - currentColumnRight;
					columnWidth = actualLastColumnWidth < columnWidth ? columnWidth : actualLastColumnWidth;
				}
				column.ActualWidth = columnWidth;
				currentColumnRight += columnWidth;
				columnCounter++;
			}
		}
	}
	class ColumnsLayoutCalculatorInfo {
		public double RequiredWidth { get; set; }
		public double MaxSumColumnsWithWidths { get; set; }
		public double MinSumColumnsWithoutWidth { get; set; }
		public int ColumnsWithoutWidthCount { get; set; }
		public double Ratio { get; set; }
		public double WidthForColumnsWithoutWidth { get; set; }
		public ColumnsLayoutCalculatorInfo() {
			RequiredWidth = 0;
			MaxSumColumnsWithWidths = 0;
			MinSumColumnsWithoutWidth = 0;
			ColumnsWithoutWidthCount = 0;
			Ratio = 0;
			WidthForColumnsWithoutWidth = 0;
		}
		public void CalculateRatio(double containerWidth) {
			// If everything fits and some columns are unsized, sized columns keep their widths and
			// unsized ones split the rest. If all columns are sized, they stretch proportionally.
			// If it does not fit, unsized columns keep their minimums (their share stays 0) and
			// sized columns shrink by the ratio.
			if(RequiredWidth <= containerWidth) {
				if(ColumnsWithoutWidthCount > 0) {
					Ratio = 1;
					WidthForColumnsWithoutWidth = (containerWidth - MaxSumColumnsWithWidths) / ColumnsWithoutWidthCount;
				} else {
					Ratio = containerWidth / RequiredWidth;;
				}
			} else {
				double actualMinWidthForColumnsWithoutWidth = containerWidth - MinSumColumnsWithoutWidth;
				Ratio = actualMinWidthForColumnsWithoutWidth / MaxSumColumnsWithWidths;
			}
		}
	}
}
