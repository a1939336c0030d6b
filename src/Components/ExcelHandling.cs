/*
 * Writes a list of candidates to an .xls workbook streamed to the client as a download. The rows
 * come from CandidateController.GetDataTable, and the header row is bolded, widened and replaced
 * with localized labels.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Security.Policy;
using System.Web;
using System.Web.UI;
using DotNetNuke.Services.Localization;
using GemBox.Spreadsheet;
using AlteLor.Modules.RalbeVik.Components.Domain;
using AlteLor.Modules.RalbeVik.Components.Repository;
using AlteLor.Modules.RalbeVik.Localizations;

namespace AlteLor.Modules.RalbeVik.Components
{
    public class ExcelHandling
    {
        public static void Export(System.Web.HttpResponse response, List<Candidate> candidates, string fileName)
        {
            try
            {
                // The GemBox license is set before any workbook object is created.
                SpreadsheetInfo.SetLicense( "YOUR-LICENSE-KEY" );
                ExcelFile file = new ExcelFile();
                ExcelWorksheet sheet = file.Worksheets.Add(Localization.GetString("Candidates.Text", MiscLocalization.ResourceFile));

                // Both this styling loop and the header loop below assume the table has seven
                // columns.
                for (int i = 0; i < 7; i++)
                {
                    sheet.Cells[0, i].Style.Font.Weight = 700;
                }
                    
                // Inserted at A1 with the column names in row 0; the loop below reads those names
                // as resource keys.
                sheet.InsertDataTable(CandidateController.GetDataTable(candidates), "A1", true);
                
                for (int i = 0; i < 7; i++)
                {
                    if (i == 3)
                        sheet.Columns[i].Width = 16000;
                    else
                        sheet.Columns[i].Width = 8000;

                    // A header cell holding a column name such as Name is replaced with the text
                    // of resource key Name.Header.
                    sheet.Cells[0, i].Value = Localization.GetString(sheet.Cells[0, i].Value + ".Header", MiscLocalization.ResourceFile);
                }
                    
                // The content type and attachment header are set before the workbook is written to
                // the output stream.
                response.ContentType = "application/vnd.ms-excel";
                response.AddHeader("Content-Disposition", "attachment; filename=" + fileName);

                file.SaveXls(response.OutputStream);
            }
            catch (Exception)
            {
                throw;
            }
        }

        public static string GetFileName(string info)
        {
            // Appends a 14-digit local timestamp in year, month, day, hour, minute, second order.
            // For example, info Candidates gives Candidates_ followed by those digits and then
            // .xls.
            return info + "_" + String.Format("{0:yyyyMMddHHmmss}", DateTime.Now) + ".xls";
        }
    }
}
