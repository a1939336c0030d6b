/*
 * Builds an export table of job candidates, one string-typed row per candidate, with the names of
 * the candidate's attached files joined into one column. CreateTableDefinition must run first,
 * because it replaces the static table that GetDataTable fills and returns.
 */
#region

using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Linq;
using AlteLor.Modules.RalbeVik.Components.Domain;

#endregion

namespace AlteLor.Modules.RalbeVik.Components.Repository
{
    public class CandidateController : GenericController<Candidate>
    {
        private static DataTable _dataTable;

        public static DataTable GetDataTable(List<Candidate> candidates)
        {
            var charsToTrimAt = new[] {',', ' '};
            CreateTableDefinition();

			foreach (var candidate in candidates)
			{
				var dataRow = _dataTable.NewRow();
				dataRow["FullName"] = candidate.FullName;
				dataRow["Email"] = candidate.Email;
				dataRow["Phone"] = candidate.Phone;
				dataRow["Message"] = candidate.Message;
				dataRow["ListingNumber"] = candidate.JobNumber;
				var candidateFiles = CandidateFileController.GetAll().Where(c => c.CandidateId == candidate.Id);
				// Each FileUrl has the form "FileID=42". Removing the prefix leaves the id passed
				// to FileHandling.GetFileName, and Convert.ToInt32 throws if what remains is not
				// numeric.
				var filesToAppend = candidateFiles.Aggregate("", (current, candidateFile) => current + (FileHandling.GetFileName(Convert.ToInt32(candidateFile.FileUrl.Replace("FileID=", ""))) + ", "));
				// Two files give "a.pdf, b.doc, ", which is trimmed to "a.pdf, b.doc". A candidate
				// with no files gets an empty string.
				dataRow["FileNames"] = filesToAppend.TrimEnd(charsToTrimAt);
				dataRow["Created"] = candidate.Created.ToString(CultureInfo.InvariantCulture);
				_dataTable.Rows.Add(dataRow);
			}

        	return _dataTable;
        }

        private static void CreateTableDefinition()
        {
            _dataTable = new DataTable();

            _dataTable.Columns.Add("FullName", Type.GetType("System.String"));
            _dataTable.Columns.Add("Email", Type.GetType("System.String"));
            _dataTable.Columns.Add("Phone", Type.GetType("System.String"));
            _dataTable.Columns.Add("Message", Type.GetType("System.String"));
            _dataTable.Columns.Add("ListingNumber", Type.GetType("System.String"));
            _dataTable.Columns.Add("FileNames", Type.GetType("System.String"));
            _dataTable.Columns.Add("Created", Type.GetType("System.String"));
        }
    }
}
