/*
 * Writes every row of a named sign-up table into a spreadsheet file through cExcelFile. Export
 * first runs ExcelFormat, which creates the file and sets margins, font, column widths, header and
 * footer. It then runs WriteExcel, which writes a title row and pages through the data 500 rows at
 * a time through GetNextData, advancing currentPage until null comes back. It returns true only
 * when formatting succeeds and CloseFile returns 0.
 */
using System;
using System.Data;
using DataAccess;
using COM.Excel;

namespace web.User
{
	/// <summary>
	/// Excel 的摘要说明。
	/// </summary>
	public class Excel
	{
		/// <summary>
		/// Filled by reference on every data query and used to compute the page count.
		/// </summary>
		private int				recordCount;
		private int				currentPage=1;
		private int				pageSize=500;
		private cExcelFile excel;
		
		private string _excelPath="";
		private string _tableName="";

		public	Excel(string excelPath, string tableName)
		{
			this._excelPath=excelPath;
			this._tableName=tableName;
			excel=new cExcelFile();
		}

		// 输出EXCEL
		public bool Export()
		{
			bool o=false;
			//设置Excel格式
			if(!ExcelFormat())
			{
				o= false;
			}
			else if(WriteExcel())
			{
				o= true;
			}
			else
			{
				o= false;
			}
			return o;
		}

		private bool WriteExcel()
		{
			bool o=false;
			cExcelFile.ValueTypes type=cExcelFile.ValueTypes.String;
			cExcelFile.CellFont font=cExcelFile.CellFont.Normal;
			cExcelFile.CellAlignment align=cExcelFile.CellAlignment.Left;
			cExcelFile.CellHiddenLocked hlock=cExcelFile.CellHiddenLocked.Normal;
			// i is the 1-based row and j the 1-based column passed to WriteValue.
			int i=1,j=1;

			DataSet listDS=new GetData().SignUpBuildFieldByTableName(_tableName);
			int yValue=0;
			
			object writeValue;
			
			//设置标题
			i=1;j=1;
			writeValue="PkId";
			excel.WriteValue(ref type,ref font,ref align,ref hlock,ref i,ref j,ref writeValue,ref yValue);
			// Column 1 holds "PkId", and the k-th field's ShowName goes to column k+1.
			foreach(DataRow dr in listDS.Tables[0].Rows)
			{
				j++;
				writeValue=dr["ShowName"].ToString();
				excel.WriteValue(ref type,ref font,ref align,ref hlock,ref i,ref j,ref writeValue,ref yValue);
			}
			DataSet rds=GetNextData();
			while(rds!=null)
			{
				foreach(DataRow r in rds.Tables[0].Rows)
				{
					i++;
					// Data rows write every column in table order, starting at column 1.
					for(j=1;j<=r.Table.Columns.Count;j++)
					{
						writeValue=r[j-1].ToString();
						excel.WriteValue(ref type,ref font,ref align,ref hlock,ref i,ref j,ref writeValue,ref yValue);
					}
				}
				currentPage++;
				rds=GetNextData();
			}
			// Only a zero result counts as success.
			int nresult=excel.CloseFile();
			if(nresult!=0)
				o= false;
			else
				o= true;
			return o;
		}

		//取得指定页数据

		private DataSet GetNextData()
		{
			// pageCount is the ceiling of recordCount/pageSize. For example, 1200 records give
			// 2+1=3 pages, so the fourth call returns null. With zero records the first call
			// returns null and only the title row is written.
			DataSet ds=new GetData().SignUpTableByAll(currentPage,pageSize,_tableName,ref recordCount);
			int pageCount;
			if(recordCount%pageSize==0)
				pageCount=(int)(recordCount/pageSize);
			else
				pageCount=(int)(recordCount/pageSize)+1;
			
			if(currentPage>pageCount)
				return null;
			
			return ds;
		}

		//指定excel格式
		private bool ExcelFormat()
		{
			bool o=false;
			try
			{
				// Any exception during creation or formatting makes Export return false without
				// writing data.
				excel.CreateFile(_excelPath);
				excel.PrintGridLines=false;
				//页边距
				cExcelFile.MarginTypes top=cExcelFile.MarginTypes.Top,bottom=cExcelFile.MarginTypes.Bottom,left=cExcelFile.MarginTypes.Left,right=cExcelFile.MarginTypes.Right;
				double marginSize=1.5;
				excel.SetMargin(ref top,ref marginSize);
				excel.SetMargin(ref left,ref marginSize);
				excel.SetMargin(ref right,ref marginSize);
				excel.SetMargin(ref bottom,ref marginSize);
				//字体
				cExcelFile.FontFormatting normalStyle=cExcelFile.FontFormatting.NoFormat;
				string fontName="宋体";
				short fontSize=12;
				excel.SetFont(ref fontName,ref fontSize,ref normalStyle);
				// Columns 1 through 12 get width 18.
				byte startCol=1,endCol=12;
				short colWidth=18;
				excel.SetColumnWidth(ref startCol,ref endCol,ref colWidth);
				string header="头",footer="角";
				excel.SetHeader(ref header);
				excel.SetFooter(ref footer);
				o= true;
			}
			catch
			{
				o= false;
			}
			return o;
		}

	}
}
