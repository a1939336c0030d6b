/*
 * Builds the parts of a job-listing PDF with iTextSharp: shared Helvetica fonts, a company header
 * taken from portal settings, a localized page number, and the body of one job listing. The caller
 * owns the Document, and also the PdfWriter for the last page number. The caller invokes these
 * static methods in reading order, because SetHeader, SetPageNumber and SetJobListing each append
 * tables to the document's current flow. SetJobListing gathers the listing's position, info,
 * category, type, area and per-category content from the repository controllers for one language
 * code. Settings and listing categories are scoped to PortalSettings.Current, so every method
 * except the font getters needs a current DotNetNuke portal context.
 */
#region Using Directives

using System.Globalization;
using System.Linq;
using AlteLor.Modules.RalbeVik.Components.Domain;
using AlteLor.Modules.RalbeVik.Components.Repository;
using AlteLor.Modules.RalbeVik.Helper;
using AlteLor.Modules.RalbeVik.Localizations;
using iTextSharp.text;
using iTextSharp.text.pdf;
using DotNetNuke.Entities.Portals;
using DotNetNuke.Services.Localization;
#endregion

namespace AlteLor.Modules.RalbeVik.Components {
    using Setting = AlteLor.Modules.RalbeVik.Components.Domain.Setting;
    /// <summary>
    /// Holds no state of its own: all output goes into the Document (or writer) passed in, in the
    /// order the caller invokes the methods.
    /// </summary>
    public class PdfContent {
        /// <summary>
        /// Each font property builds a new Font on every access, so a caller that changes the
        /// returned object does not affect later uses. All fonts here are Helvetica, at sizes 7, 9,
        /// 11 or 15 points.
        /// </summary>
        public static Font NormalFont {
            get { return new Font(Font.HELVETICA, 11, Font.NORMAL, Color.BLACK); }
        }

        public static Font BoldFont {
            get { return new Font(Font.HELVETICA, 11, Font.BOLD, Color.BLACK); }
        }

        /// <summary>
        /// The 9-point regular font that both SetPageNumber and SetLastPageNumber use for the page
        /// label.
        /// </summary>
        public static Font SmallFont {
            get { return new Font(Font.HELVETICA, 9, Font.NORMAL, Color.BLACK); }
        }

        public static Font SmallBoldFont {
            get { return new Font(Font.HELVETICA, 9, Font.BOLD, Color.BLACK); }
        }

        /// <summary>
        /// White text, meant for cells with a dark background; on an unfilled cell it would not
        /// show against a white page.
        /// </summary>
        public static Font SmallBoldWhiteFont {
            get { return new Font(Font.HELVETICA, 9, Font.BOLD, Color.WHITE); }
        }

        /// <summary>
        /// The 15-point variants are the largest sizes in this set.
        /// </summary>
        public static Font LargeFont {
            get { return new Font(Font.HELVETICA, 15, Font.NORMAL, Color.BLACK); }
        }

        public static Font LargeBoldFont {
            get { return new Font(Font.HELVETICA, 15, Font.BOLD, Color.BLACK); }
        }

        public static Font LargeBoldWhiteFont {
            get { return new Font(Font.HELVETICA, 15, Font.BOLD, Color.WHITE); }
        }

        /// <summary>
        /// The 7-point variants are the smallest sizes in this set.
        /// </summary>
        public static Font MicroFont {
            get { return new Font(Font.HELVETICA, 7, Font.NORMAL, Color.BLACK); }
        }

        public static Font MicroBoldFont {
            get { return new Font(Font.HELVETICA, 7, Font.BOLD, Color.BLACK); }
        }

        /// <summary>
        /// Appends a borderless one-cell table whose centered text is the localized "Page.Text"
        /// label, a space, and the number. The table lands wherever the document flow currently is,
        /// not at a fixed place on the page.
        /// </summary>
        public static void SetPageNumber(Document document, int pageNumber) {
            // LockedWidth makes the 860-point TotalWidth binding, instead of letting the table
            // take a percentage of the available width.
            var pageTable = new PdfPTable(1) {
                                                 TotalWidth = 860f,
                                                 LockedWidth = true
                                             };
            // Invariant culture keeps the digits plain whatever the thread culture, so page 12
            // always renders as "12". The label comes from MiscLocalization.ResourceFile.
            var pageNumberText = Localization.GetString("Page.Text", MiscLocalization.ResourceFile) + " " + pageNumber.ToString(CultureInfo.InvariantCulture);
            var pageNumberPhrase = new Phrase(pageNumberText, SmallFont);
            // A PaddingTop of 20 points pushes the text down from whatever precedes it in the
            // flow. A zero border width hides the cell outline.
            var pageNumberCell = new PdfPCell(pageNumberPhrase) {
                                                                        HorizontalAlignment = Element.ALIGN_CENTER,
                                                                        VerticalAlignment = Element.ALIGN_MIDDLE,
                                                                        BorderWidth = 0f,
                                                                        PaddingTop = 20f
                                                                    };
            pageTable.AddCell(pageNumberCell);
            document.Add(pageTable);
        }

        /// <summary>
        /// Uses the same text and cell as SetPageNumber, but draws them at fixed coordinates on the
        /// writer's direct content instead of adding them to the flow. The number therefore does
        /// not move with the body text and cannot push content onto another page.
        /// </summary>
        public static void SetLastPageNumber(Document document, PdfWriter writer, int pageNumber) {
            // LockedWidth is not set, but TotalWidth is still needed, because WriteSelectedRows
            // lays the rows out at that absolute width of 860 points.
            var pageTable = new PdfPTable(1) {
                                                 TotalWidth = 860f
                                             };
            var pageNumberText = Localization.GetString("Page.Text", MiscLocalization.ResourceFile) + " " + pageNumber.ToString(CultureInfo.InvariantCulture);
            var pageNumberPhrase = new Phrase(pageNumberText, SmallFont);
            var pageNumberCell = new PdfPCell(pageNumberPhrase) {
                                                                        HorizontalAlignment = Element.ALIGN_CENTER,
                                                                        VerticalAlignment = Element.ALIGN_MIDDLE,
                                                                        BorderWidth = 0f,
                                                                        PaddingTop = 20f
                                                                    };
            pageTable.AddCell(pageNumberCell);
            // Rows 0 to -1 means every row. The table's left edge sits at x = -9 and its top at
            // BottomMargin + 48. For example, with a 36-point bottom margin the top is at y = 84,
            // and the text is centered around x = -9 + 860 / 2 = 421.
            pageTable.WriteSelectedRows(0,-1, -9.0f, document.BottomMargin + 48, writer.DirectContent);
        }

        /// <summary>
        /// Appends a 520-point, two-row header. The first row is the company name; the second is an
        /// imprint block of address, phone and email, closed by a dark-gray rule. Each value is
        /// looked up by setting name for the current portal.
        /// </summary>
        public static void SetHeader(Document document) {
            var headerTable = new PdfPTable(1) {
                                                   TotalWidth = 520f,
                                                   LockedWidth = true
                                               };
            // A missing setting leaves an empty string, so the header always has both rows;
            // without a company name the first row is simply blank.
            var companyName = "";
            // SettingController returns null when no setting of that name exists for the portal
            // id, which is why every lookup is checked before use.
            var companyNameSetting = SettingController.GetByName("CompanyName", PortalSettings.Current.PortalId);
            if (companyNameSetting != null) {
                companyName = companyNameSetting.SettingValue;   
            }
            // The company name is 14-point bold dark gray, aligned to the bottom of its row so it
            // sits right above the imprint.
            var cell = new PdfPCell(new Phrase(companyName, new Font(Font.HELVETICA, 14, Font.BOLD, Color.DARK_GRAY))) {
                                                                                                                                             VerticalAlignment = Element.ALIGN_BOTTOM,
                                                                                                                                             BorderWidth = 0f
                                                                                                                                         };
            headerTable.AddCell(cell);
            var address = "";
            var addressSetting = SettingController.GetByName("Address", PortalSettings.Current.PortalId);
            if (addressSetting != null) {
                address = addressSetting.SettingValue;
            }
            // Unlike the address, phone and email always print their localized labels. The setting
            // value is appended after a space only when the setting exists, so a missing phone
            // leaves just the label.
            var phone = Localization.GetString("Phone.Text", MiscLocalization.ResourceFile);
            var phoneSetting = SettingController.GetByName("Phone", PortalSettings.Current.PortalId);
            if (phoneSetting != null) {
                phone = phone + " " + phoneSetting.SettingValue;
            }
            var email = Localization.GetString("Email.Text", MiscLocalization.ResourceFile);
            // The email line reads the "SendEmailTo" setting.
            var emailSetting = SettingController.GetByName("SendEmailTo", PortalSettings.Current.PortalId);
            if (emailSetting != null) {
                email = email + " " + emailSetting.SettingValue;
            }
            // The imprint is the address, an empty line, the phone, then the email. For example,
            // address A and phone 123 with no email setting gives A, an empty line, the phone
            // label followed by 123, then the email label alone.
            var imprint = address + "\n\n" + phone + "\n" + email;
            // BorderWidth 0 clears all four sides before BorderWidthBottom sets 1. Only the bottom
            // rule is drawn, separating the header from the body, and 5 points of padding keep the
            // text off it. Swapping those two initializers would remove the rule.
            cell = new PdfPCell(new Phrase(imprint, new Font(Font.HELVETICA, 8, Font.BOLD, Color.DARK_GRAY))) {
                                                                                                                                   VerticalAlignment = Element.ALIGN_BOTTOM,
                                                                                                                                   BorderWidth = 0f,
                                                                                                                                   BorderWidthBottom = 1f,
                                                                                                                                   PaddingBottom = 5f,
                                                                                                                                   BorderColor = Color.DARK_GRAY
                                                                                                                               };
            headerTable.AddCell(cell);
            // The header goes into the flow like any other table, so it appears at the current
            // position, and the caller must add it before the body to get it on top.
            document.Add(headerTable);
        }

        /// <summary>
        /// Appends the body of one listing in languageCode. It adds a title table with the
        /// position, a three-column short profile, then one titled section for each active listing
        /// category of the current portal in that language. The position, the info and each
        /// category's content are used without null checks, so the listing needs a row of each for
        /// languageCode. Category, type and area fall back to empty text.
        /// </summary>
        public static void SetJobListing(Document document, JobListing jobListing, string languageCode) {
            // A SpacingBefore of 30 points separates the title from the header or whatever the
            // document already holds.
            var table = new PdfPTable(1) {
                                             TotalWidth = 480f,
                                             LockedWidth = true,
                                             SpacingBefore = 30f
                                         };
            // The position text becomes the 13-point dark-gray title of the listing.
            var position = ListingPositionController.GetByJobListing(jobListing.Id, languageCode);
            var cell = new PdfPCell(new Phrase(position.Position, new Font(Font.HELVETICA, 13, Font.NORMAL, Color.DARK_GRAY))) {
                                                                                                                                                  VerticalAlignment = Element.ALIGN_TOP,
                                                                                                                                                  BorderWidth = 0f
                                                                                                                                              };
            table.AddCell(cell);
            document.Add(table);
            // Reusing the table variable for the short profile is harmless: the title table was
            // already added to the document, so replacing the reference does not change it.
            table = new PdfPTable(3) {
                                         TotalWidth = 480f,
                                         LockedWidth = true,
                                         SpacingBefore = 25f
                                     };
            // The relative widths 280, 80 and 120 add up to the locked 480-point width, so they
            // are the exact column widths in points. The info text gets 280 points, and the
            // label/value pairs get 80 and 120.
            var widths = new[] {280f, 80f, 120f};
            table.SetWidths(widths);
            // Row one holds the section heading in column 1, then the listing-number label and
            // value in columns 2 and 3. All three cells share a 1-point light-gray bottom border,
            // so they read as one underlined line.
            cell = new PdfPCell(new Phrase(Localization.GetString("ShortProfile.Text", MiscLocalization.ResourceFile), new Font(Font.HELVETICA, 13, Font.BOLD, Color.DARK_GRAY))) {
                                                                                                                                                                  VerticalAlignment = Element.ALIGN_TOP,
                                                                                                                                                                  BorderWidth = 0f,
                                                                                                                                                                  BorderWidthBottom = 1f,
                                                                                                                                                                  PaddingBottom = 3f,
                                                                                                                                                                  BorderColor = Color.LIGHT_GRAY
                                                                                                                                                              };
            table.AddCell(cell);
            // Throughout the profile, label cells use 9-point bold dark gray and value cells
            // 9-point regular dark gray.
            cell = new PdfPCell(new Phrase(Localization.GetString("JobListingNumber.Text", MiscLocalization.ResourceFile), new Font(Font.HELVETICA, 9, Font.BOLD, Color.DARK_GRAY))) {
                                                                                                                                                                                                    VerticalAlignment = Element.ALIGN_TOP,
                                                                                                                                                                                                    BorderWidth = 0f,
                                                                                                                                                                                                    BorderWidthBottom = 1f,
                                                                                                                                                                                                    PaddingBottom = 3f,
                                                                                                                                                                                                    BorderColor = Color.LIGHT_GRAY
                                                                                                                                                                                                };
            table.AddCell(cell);
            cell = new PdfPCell(new Phrase(jobListing.JobListingNumber, new Font(Font.HELVETICA, 9, Font.NORMAL, Color.DARK_GRAY))) {
                                                                                                                                                               VerticalAlignment = Element.ALIGN_TOP,
                                                                                                                                                               BorderWidth = 0f,
                                                                                                                                                               BorderWidthBottom = 1f,
                                                                                                                                                               PaddingBottom = 3f,
                                                                                                                                                               BorderColor = Color.LIGHT_GRAY
                                                                                                                                                           };
            table.AddCell(cell);

            // The info cell spans five rows in column 1. The next ten cells fill columns 2 and 3
            // of those rows as label/value pairs: category, type, area, published, and an empty
            // pair.
            var listingInfo = ListingInfoController.GetByJobListing(jobListing.Id, languageCode);
            cell = new PdfPCell(new Phrase(listingInfo.InfoValue, new Font(Font.HELVETICA, 9, Font.NORMAL, Color.DARK_GRAY))) {
                                                                                                                                                     // Rowspan 5 must match the five label/value rows
                                                                                                                                                     // that follow, or column 1 and columns 2 and 3 stop
                                                                                                                                                     // lining up. The right padding of 10 points keeps
                                                                                                                                                     // the info text off the labels.
                                                                                                                                                     Rowspan = 5,
                                                                                                                                                     VerticalAlignment = Element.ALIGN_TOP,
                                                                                                                                                     HorizontalAlignment = Element.ALIGN_LEFT,
                                                                                                                                                     BorderWidth = 0f,
                                                                                                                                                     PaddingBottom = 10f,
                                                                                                                                                     PaddingRight = 10f
                                                                                                                                                 };
            table.AddCell(cell);
            // The pair rows use 6 points of bottom padding against 3 on the heading row, so the
            // pairs are spaced more loosely than the heading is from its underline.
            cell = new PdfPCell(new Phrase(Localization.GetString("JobCategory.Text", MiscLocalization.ResourceFile), new Font(Font.HELVETICA, 9, Font.BOLD, Color.DARK_GRAY))) {
                                                                                                                                                                                            VerticalAlignment = Element.ALIGN_TOP,
                                                                                                                                                                                            BorderWidth = 0f,
                                                                                                                                                                                            BorderWidthBottom = 1f,
                                                                                                                                                                                            PaddingBottom = 6f,
                                                                                                                                                                                            BorderColor = Color.LIGHT_GRAY
                                                                                                                                                                                        };
            table.AddCell(cell);
            // Category, type and area are looked up by id. A null result prints an empty value but
            // keeps the label, so the row count, and with it the rowspan, stays the same.
            var jobCategory = GenericController<JobCategory>.GetById(jobListing.JobCategoryId);
            var jobCategoryName = jobCategory != null ? jobCategory.Category : "";
            cell = new PdfPCell(new Phrase(jobCategoryName, new Font(Font.HELVETICA, 9, Font.NORMAL, Color.DARK_GRAY))) {
                                                                                                                                     VerticalAlignment = Element.ALIGN_TOP,
                                                                                                                                     BorderWidth = 0f,
                                                                                                                                     BorderWidthBottom = 1f,
                                                                                                                                     PaddingBottom = 6f,
                                                                                                                                     BorderColor = Color.LIGHT_GRAY
                                                                                                                                 };
            table.AddCell(cell);
            cell = new PdfPCell(new Phrase(Localization.GetString("JobType.Text", MiscLocalization.ResourceFile), new Font(Font.HELVETICA, 9, Font.BOLD, Color.DARK_GRAY))) {
                                                                                                                                                                                            VerticalAlignment = Element.ALIGN_TOP,
                                                                                                                                                                                            BorderWidth = 0f,
                                                                                                                                                                                            BorderWidthBottom = 1f,
                                                                                                                                                                                            PaddingBottom = 6f,
                                                                                                                                                                                            BorderColor = Color.LIGHT_GRAY
                                                                                                                                                                                        };
            table.AddCell(cell);
            var jobType = GenericController<JobType>.GetById(jobListing.JobTypeId);
            var jobTypeName = jobType != null ? jobType.JobTypeValue : "";
            cell = new PdfPCell(new Phrase(jobTypeName, new Font(Font.HELVETICA, 9, Font.NORMAL, Color.DARK_GRAY))) {
                                                                                                                                     VerticalAlignment = Element.ALIGN_TOP,
                                                                                                                                     BorderWidth = 0f,
                                                                                                                                     BorderWidthBottom = 1f,
                                                                                                                                     PaddingBottom = 6f,
                                                                                                                                     BorderColor = Color.LIGHT_GRAY
                                                                                                                                 };
            table.AddCell(cell);
            cell = new PdfPCell(new Phrase(Localization.GetString("Area.Text", MiscLocalization.ResourceFile), new Font(Font.HELVETICA, 9, Font.BOLD, Color.DARK_GRAY))) {
                                                                                                                                                                                            VerticalAlignment = Element.ALIGN_TOP,
                                                                                                                                                                                            BorderWidth = 0f,
                                                                                                                                                                                            BorderWidthBottom = 1f,
                                                                                                                                                                                            PaddingBottom = 6f,
                                                                                                                                                                                            BorderColor = Color.LIGHT_GRAY
                                                                                                                                                                                        };
            table.AddCell(cell);
            var areaCode = GenericController<AreaCode>.GetById(jobListing.AreaCodeId);
            var areaCodeName = areaCode != null ? areaCode.AreaCodeValue : "";
            cell = new PdfPCell(new Phrase(areaCodeName, new Font(Font.HELVETICA, 9, Font.NORMAL, Color.DARK_GRAY))) {
                                                                                                                                     VerticalAlignment = Element.ALIGN_TOP,
                                                                                                                                     BorderWidth = 0f,
                                                                                                                                     BorderWidthBottom = 1f,
                                                                                                                                     PaddingBottom = 6f,
                                                                                                                                     BorderColor = Color.LIGHT_GRAY
                                                                                                                                 };
            table.AddCell(cell);
            cell = new PdfPCell(new Phrase(Localization.GetString("Published.Text", MiscLocalization.ResourceFile), new Font(Font.HELVETICA, 9, Font.BOLD, Color.DARK_GRAY))) {
                                                                                                                                                                                            VerticalAlignment = Element.ALIGN_TOP,
                                                                                                                                                                                            BorderWidth = 0f,
                                                                                                                                                                                            BorderWidthBottom = 1f,
                                                                                                                                                                                            PaddingBottom = 6f,
                                                                                                                                                                                            BorderColor = Color.LIGHT_GRAY
                                                                                                                                                                                        };
            table.AddCell(cell);
            // DatePostedFormatted is printed as given; no culture or format is applied here.
            cell = new PdfPCell(new Phrase(jobListing.DatePostedFormatted, new Font(Font.HELVETICA, 9, Font.NORMAL, Color.DARK_GRAY))) {
                                                                                                                                                     VerticalAlignment = Element.ALIGN_TOP,
                                                                                                                                                     BorderWidth = 0f,
                                                                                                                                                     BorderWidthBottom = 1f,
                                                                                                                                                     PaddingBottom = 6f,
                                                                                                                                                     BorderColor = Color.LIGHT_GRAY
                                                                                                                                                 };
            table.AddCell(cell);
            // The empty fifth pair completes the five rows covered by the info cell's rowspan.
            // These two cells have no bottom border, so the underlined list ends after the
            // Published line.
            cell = new PdfPCell(new Phrase("", new Font(Font.HELVETICA, 10, Font.BOLD, Color.DARK_GRAY))) {
                                                                                                                             VerticalAlignment = Element.ALIGN_TOP,
                                                                                                                             BorderWidth = 0f,
                                                                                                                             PaddingBottom = 6f,
                                                                                                                             BorderColor = Color.LIGHT_GRAY
                                                                                                                         };
            table.AddCell(cell);
            cell = new PdfPCell(new Phrase("", new Font(Font.HELVETICA, 10, Font.NORMAL, Color.DARK_GRAY))) {
                                                                                                                             VerticalAlignment = Element.ALIGN_TOP,
                                                                                                                             BorderWidth = 0f,
                                                                                                                             PaddingBottom = 6f,
                                                                                                                             BorderColor = Color.LIGHT_GRAY
                                                                                                                         };
            table.AddCell(cell);
            // The profile is added only once all 14 cells are in place. They fill a 6-by-3 grid of
            // 18 slots, because the info cell covers 5 of them.
            document.Add(table);

            // GetAll loads every ListingCategory, and the filter runs in memory. It keeps only
            // active categories of the current portal whose LocalizationValue equals languageCode,
            // ordered by SortOrderId. The Where and OrderBy are deferred, so they run when the
            // foreach starts.
            var listingCategories = GenericController<ListingCategory>.GetAll().Where(c => c.IsActive && c.PortalId == PortalSettings.Current.PortalId && c.LocalizationValue == languageCode).OrderBy(c => c.SortOrderId);
            foreach (var listingCategory in listingCategories) {
                // Content is fetched once per category, so n matching categories mean n lookups
                // for this listing and language.
                var content = ListingContentController.GetByJobListing(jobListing.Id, listingCategory.Id, languageCode);
                // Each category gets its own 480-point table with 30 points before it, so the
                // sections stack with the same gap as the title.
                table = new PdfPTable(1) {
                                             TotalWidth = 480f,
                                             LockedWidth = true,
                                             SpacingBefore = 30f
                                         };
                // The category heading is 13-point bold with a light-gray underline, matching the
                // short-profile heading.
                cell = new PdfPCell(new Phrase(listingCategory.Category, new Font(Font.HELVETICA, 13, Font.BOLD, Color.DARK_GRAY))) {
                                                                                                                                                         VerticalAlignment = Element.ALIGN_TOP,
                                                                                                                                                         BorderWidth = 0f,
                                                                                                                                                         BorderWidthBottom = 1f,
                                                                                                                                                         PaddingBottom = 3f,
                                                                                                                                                         BorderColor = Color.LIGHT_GRAY
                                                                                                                                                     };
                table.AddCell(cell);
                // The stored value is HTML. HtmlDecode runs first, so entity-encoded markup such
                // as &lt;b&gt; reaches StripTagsCharArray as a literal <b>. The result then passes
                // through ConvertSpecialCharacters before it becomes PDF text.
                var contentValue = HtmlRemoval.ConvertSpecialCharacters(HtmlRemoval.StripTagsCharArray(System.Web.HttpUtility.HtmlDecode(content.ContentValue)));
                // The body text is 10 points, one size above the 9-point profile text,
                // left-aligned and without borders.
                cell = new PdfPCell(new Phrase(contentValue, new Font(Font.HELVETICA, 10, Font.NORMAL, Color.DARK_GRAY))) {
                                                                                                                                                  VerticalAlignment = Element.ALIGN_TOP,
                                                                                                                                                  HorizontalAlignment = Element.ALIGN_LEFT,
                                                                                                                                                  BorderWidth = 0f,
                                                                                                                                                  PaddingBottom = 3f
                                                                                                                                              };
                table.AddCell(cell);
                // Sections are added one per iteration, so they appear in SortOrderId order. With
                // no matching categories, the method ends after the profile.
                document.Add(table);
            }
        }
    }
}
