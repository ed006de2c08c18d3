/*
 * Named Guid values for a classification scheme. The names use one-digit numbers N1 to N7 and
 * two-digit numbers whose first digit repeats one of those, but nothing in the code links them;
 * each property is independent. PluginCost carries a Guid Classification, and these values can be
 * compared with it. Guid is a value type, so two reads of the same property compare equal with ==
 * even though each read builds a new Guid.
 */
using System;
using Versus.Infrastructure;
using Versus.Infrastructure.Models;

namespace Versus.Extensibility
{
    public static class ClassificationHelper
    {
        /// <summary>
        /// Each getter parses its string anew on every read rather than caching a field; being
        /// get-only, callers cannot replace the value.
        /// </summary>
        public static Guid N1_Anskaffelses_og_restkostnader { get { return new Guid("7EB8F50C-4AA3-470A-A65E-83F626CC7A34"); } }
        /// <summary>
        /// N11 to N14 follow N1 in the naming, each with its own Guid.
        /// </summary>
        public static Guid N11_Tomt { get { return new Guid("D3F360DD-4BF9-4646-ABEC-391484D8546F"); } }
        public static Guid N12_Nybygg { get { return new Guid("466D4DFB-49E7-4964-B932-E5BEC5A52D0A"); } }
        public static Guid N13_Hovedombygging { get { return new Guid("97DF7C3F-3060-42BF-AAC5-3A7494CDB866"); } }
        public static Guid N14_Restkostnad { get { return new Guid("5A0F11CF-341D-43B6-9679-BB3BA86148ED"); } }
        /// <summary>
        /// N2 with N21 to N23 after it.
        /// </summary>
        public static Guid N2_Forvaltningskostnader { get { return new Guid("903B12DA-A28D-4616-9D64-0848D5040B60"); } }
        public static Guid N21_Skatter_og_avgifter { get { return new Guid("92A6C9C0-1855-4B78-8038-F2F5FD3413CE"); } }
        public static Guid N22_Forsikringer { get { return new Guid("D5997EFA-B008-4976-8FAF-1F1DB3BCFE49"); } }
        public static Guid N23_Eiendomsledelse_og_administrasjon { get { return new Guid("58C2CA2B-85EF-4C01-AAF9-A96734BFB3C4"); } }
        /// <summary>
        /// N3 with N31 to N33 after it.
        /// </summary>
        public static Guid N3_Drifts_og_vedlikeholdskostnader { get { return new Guid("9560782B-8C51-4F87-8974-AAE023D7F9B7"); } }
        public static Guid N31_Drift { get { return new Guid("51F636D2-1669-42BC-B39A-DD6BBC483C44"); } }
        public static Guid N32_Vedlikehold { get { return new Guid("A99EA039-FEB0-43DA-B0F5-0C961B4F9A8D"); } }
        public static Guid N33_Reparasjon_av_skader { get { return new Guid("C3B6E382-DE02-44A9-BD22-5A1212198892"); } }
        /// <summary>
        /// N4 with N41 and N42 after it.
        /// </summary>
        public static Guid N4_Utskiftnings_og_utviklingskostnader { get { return new Guid("4E2130DF-0136-42F1-A5A0-69C310BEA5A9"); } }
        public static Guid N41_Utskifting { get { return new Guid("B59E739B-5853-460A-9110-FC208EE63C49"); } }
        public static Guid N42_Utvikling { get { return new Guid("F1BE656D-1701-4525-A990-E1BE459D7419"); } }
        /// <summary>
        /// N5 with N51 to N53 after it.
        /// </summary>
        public static Guid N5_Forsyningskostnader { get { return new Guid("6021712D-2249-4C94-A656-9BD6987D712A"); } }
        public static Guid N51_Energi { get { return new Guid("9AF16301-A4B2-4F26-8D5E-B25C519F3315"); } }
        public static Guid N52_Vann_og_avløp { get { return new Guid("B2BB2C70-B264-48CA-9DC4-FB6BA3BC9E1B"); } }
        public static Guid N53_Renovasjon { get { return new Guid("2261D0DB-789D-41B3-81F9-A42E0A82C06C"); } }
        /// <summary>
        /// N6 with N61 to N64 after it.
        /// </summary>
        public static Guid N6_Renholdskostnader { get { return new Guid("93CE3217-93E0-485E-8224-DC55F153AAD4"); } }
        public static Guid N61_Regelmessig_renhold { get { return new Guid("089CFE0B-C6EC-4A20-86CD-674C583764C6"); } }
        public static Guid N62_Periodisk_renhold { get { return new Guid("D6AD79F9-36C5-4D6C-8724-5DA16CB61368"); } }
        public static Guid N63_Ekstraordinært_renhold { get { return new Guid("3AED06A9-7177-4462-A621-E5B974071EB5"); } }
        public static Guid N64_Rengjøringsrelaterte_oppgaver { get { return new Guid("85E4EDD6-4A31-416B-9EA6-8BDB5A75A3B8"); } }
        /// <summary>
        /// N7 has the most two-digit entries, N71 to N78.
        /// </summary>
        public static Guid N7_Servicestøttekostnader_til_kjernevirksomheten { get { return new Guid("DF03C12B-E77A-4486-B624-47F22C30DF50"); } }
        public static Guid N71_Vakt_og_sikkerhet { get { return new Guid("ACBB87E4-55CF-4DAC-A16E-8DE2887243B9"); } }
        public static Guid N72_Sentralbord_og_resepsjonstjenester { get { return new Guid("6D877CF8-812A-4A3F-80F9-0A4D31F582F3"); } }
        public static Guid N73_Kantinecateringtjeneste { get { return new Guid("431F328A-F5F4-4DFB-9F99-258E2AE3A6D5"); } }
        public static Guid N74_Møbler_og_inventar { get { return new Guid("8B4BD76D-D867-4C74-AEC9-C03DB1969CF1"); } }
        public static Guid N75_Flyttingrokkering_arbeidsplasser { get { return new Guid("F66441E2-73B9-4ED0-954A-302F791A280A"); } }
        public static Guid N76_Tele_og_ITtjenester { get { return new Guid("3D927629-DF38-46EA-AAB2-D8468F2BBB66"); } }
        public static Guid N77_Post_og_budtjeneste { get { return new Guid("B92837A8-B61B-40F1-83DB-AFE7C313D10E"); } }
        /// <summary>
        /// Last value; the set holds 34 properties in all, and no method lists or looks them up, so
        /// code must name each one it uses.
        /// </summary>
        public static Guid N78_Rekvisita_og_kopieringstjeneste { get { return new Guid("CC0C6F42-E53A-4E23-BD3A-D1A20CA99033"); } }
    }
}
