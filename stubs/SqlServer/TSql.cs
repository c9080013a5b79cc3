// Part of the SQL Server stand-in: turns the T-SQL that this program's callers send (Entity
// Framework, LINQ to SQL, the login page and Comercio.sql) into statements that SQLite takes.
using System.Collections.Generic;
using System.Text;
using System.Text.RegularExpressions;

namespace SqlServer
{
    public static class TSql
    {
        const RegexOptions Options = RegexOptions.IgnoreCase | RegexOptions.CultureInvariant;
        static readonly Regex NationalLiteral = new Regex(@"(?<![\w'])N'", Options);
        static readonly Regex Dbo = new Regex(@"\[dbo\]\.|\bdbo\.", Options);
        static readonly Regex InsertWithoutInto = new Regex(@"\binsert\s+(?!into\b)", Options);
        static readonly Regex DeleteWithoutFrom = new Regex(@"\bdelete\s+(?!from\b)", Options);
        static readonly Regex Identity = new Regex(@"\bINT\s+IDENTITY\s*\(\s*\d+\s*,\s*\d+\s*\)", Options);
        static readonly Regex Top = new Regex(@"\bTOP\s*(?:\(\s*(\d+)\s*\)|(\d+))", Options);
        static readonly Regex ConvertInt = new Regex(@"\bCONVERT\s*\(\s*Int\s*,", Options);
        static readonly Regex StatementStart = new Regex(@"\G\s*(SELECT|INSERT|UPDATE|DELETE|CREATE|DROP)\b", Options);
        static readonly Regex ContinuesQuery = new Regex(@"\b(UNION(\s+ALL)?|EXCEPT|INTERSECT)\s*$", Options);

        /// <summary>The statements of a batch, each rewritten for SQLite.</summary>
        public static List<string> Statements(string batch)
        {
            string sql = NationalLiteral.Replace(batch, "'");
            sql = Dbo.Replace(sql, "");
            sql = InsertWithoutInto.Replace(sql, "insert into ");
            sql = DeleteWithoutFrom.Replace(sql, "delete from ");
            sql = Identity.Replace(sql, "INTEGER");
            sql = Regex.Replace(sql, @"@@ROWCOUNT", "changes()", Options);
            sql = Regex.Replace(sql, @"\bSCOPE_IDENTITY\s*\(\s*\)", "last_insert_rowid()", Options);
            sql = ReplaceConvertInt(sql);
            List<string> statements = new List<string>();
            foreach (string statement in Split(sql))
                statements.Add(MoveTopToLimit(statement));
            return statements;
        }

        /// <summary>CONVERT(Int, x) becomes CAST(x AS INTEGER).</summary>
        static string ReplaceConvertInt(string sql)
        {
            Match m;
            while ((m = ConvertInt.Match(sql)).Success)
            {
                int end = ScopeEnd(sql, m.Index + m.Length);
                sql = sql.Substring(0, m.Index) + "CAST(" + sql.Substring(m.Index + m.Length, end - m.Index - m.Length) + " AS INTEGER" + sql.Substring(end);
            }
            return sql;
        }

        /// <summary>TOP n is dropped and LIMIT n put at the end of the SELECT that held it.</summary>
        static string MoveTopToLimit(string sql)
        {
            Match m;
            while ((m = Top.Match(sql)).Success)
            {
                string count = m.Groups[1].Success ? m.Groups[1].Value : m.Groups[2].Value;
                sql = sql.Remove(m.Index, m.Length);
                int end = ScopeEnd(sql, m.Index);
                sql = sql.Insert(end, " LIMIT " + count);
            }
            return sql;
        }

        /// <summary>Where the parenthesis that is open at start closes, or the end of the text.</summary>
        static int ScopeEnd(string sql, int start)
        {
            int depth = 0;
            bool quoted = false;
            for (int i = start; i < sql.Length; i++)
            {
                char c = sql[i];
                if (c == '\'')
                    quoted = !quoted;
                else if (!quoted && c == '(')
                    depth++;
                else if (!quoted && c == ')' && depth-- == 0)
                    return i;
            }
            return sql.TrimEnd().TrimEnd(';').Length;
        }

        /// <summary>
        /// Splits at semicolons and at line starts that begin a new statement, outside strings and
        /// parentheses (T-SQL needs no semicolon between statements).
        /// </summary>
        static IEnumerable<string> Split(string sql)
        {
            StringBuilder current = new StringBuilder();
            int depth = 0;
            bool quoted = false;
            for (int i = 0; i < sql.Length; i++)
            {
                char c = sql[i];
                if (c == '\'')
                    quoted = !quoted;
                else if (!quoted && c == '(')
                    depth++;
                else if (!quoted && c == ')')
                    depth--;
                bool end = !quoted && depth == 0 && (c == ';' || (c == '\n' && StatementStart.IsMatch(sql, i + 1)
                    && current.ToString().Trim().Length > 0 && !ContinuesQuery.IsMatch(current.ToString())));
                if (end)
                {
                    if (current.ToString().Trim().Length > 0)
                        yield return current.ToString();
                    current.Clear();
                }
                else
                    current.Append(c);
            }
            if (current.ToString().Trim().Length > 0)
                yield return current.ToString();
        }
    }
}
