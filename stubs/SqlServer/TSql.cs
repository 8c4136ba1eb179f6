// Stand-in for SQL Server: turns the T-SQL forms that the project's own text statements use into
// MariaDB SQL. Only these: [names], TOP n, newid(), getdate(), isnull(), dbo., and the table DDL of
// the sign-up and info-search tables (bracketed types, IDENTITY(1,1), CLUSTERED, ON [PRIMARY],
// ALTER COLUMN). IF EXISTS over sysobjects is handled by Session, which can look at the database.
using System.Text;
using System.Text.RegularExpressions;

namespace SqlServer;

static class TSql
{
    const RegexOptions I = RegexOptions.IgnoreCase;
    static readonly string[] TypeNames =
    {
        "int", "bigint", "smallint", "tinyint", "bit", "float", "real", "decimal", "numeric", "money", "datetime",
        "smalldatetime", "char", "varchar", "nchar", "nvarchar", "text", "ntext", "binary", "varbinary", "image",
        "uniqueidentifier",
    };
    static readonly (Regex, string)[] Rules =
    {
        (new Regex(@"\border\s+by\s+newid\s*\(\s*\)", I), "order by rand()"),
        (new Regex(@"\bnewid\s*\(\s*\)", I), "uuid()"),
        (new Regex(@"\bgetdate\s*\(\s*\)", I), "now()"),
        (new Regex(@"\bisnull\s*\(", I), "ifnull("),
        (new Regex(@"(`dbo`|\bdbo)\s*\.\s*", I), ""),
        (new Regex(@"\bon\s+`primary`", I), ""),
        (new Regex(@"\b(non)?clustered\b", I), ""),
        (new Regex(@"\bidentity\s*\(\s*\d+\s*,\s*\d+\s*\)", I), "AUTO_INCREMENT"),
        (new Regex(@"\balter\s+column\b", I), "MODIFY COLUMN"),
    };
    static readonly Regex Top = new(@"\bselect\s+top\s*\(?\s*(\d+)\s*\)?", I);
    static readonly Regex Identity = new(@"(`[^`]*`|\w+)\s+\w+(\s*\(\s*\d+\s*\))?\s+AUTO_INCREMENT");

    public static string Translate(string sql)
    {
        var literals = new List<string>();
        var code = new StringBuilder();
        var statements = new List<string>();
        for (int i = 0; i < sql.Length; i++)
        {
            char c = sql[i];
            if (c == '\'')
            {
                // A string literal, kept aside so that no rule touches it; MariaDB reads \ as an escape.
                int j = i + 1;
                while (j < sql.Length && (sql[j] != '\'' || (j + 1 < sql.Length && sql[j + 1] == '\'' && ++j > 0))) j++;
                literals.Add(sql[i..Math.Min(j + 1, sql.Length)].Replace(@"\", @"\\"));
                code.Append('\u0001').Append(literals.Count - 1).Append('\u0002');
                i = j;
            }
            else if (c == '[')
            {
                int j = i + 1;
                var name = new StringBuilder();
                for (; j < sql.Length && (sql[j] != ']' || (j + 1 < sql.Length && sql[j + 1] == ']')); j++)
                    name.Append(sql[j] == ']' ? sql[j++] : sql[j]);
                string n = name.ToString();
                // [int] after a column name is that column's type, which MariaDB wants bare.
                if (code.ToString().TrimEnd().EndsWith('`') && TypeNames.Contains(n.ToLowerInvariant())) code.Append(n);
                else code.Append('`').Append(n.Replace("`", "``")).Append('`');
                i = j;
            }
            else if (c == ';')
            {
                statements.Add(code.ToString());
                code.Clear();
            }
            else code.Append(c);
        }
        statements.Add(code.ToString());

        var done = statements.Where(s => s.Trim().Length > 0).Select(Statement);
        return Regex.Replace(string.Join(";\n", done), "\u0001(\\d+)\u0002", m => literals[int.Parse(m.Groups[1].Value)]);
    }

    static string Statement(string s)
    {
        foreach (var (rule, to) in Rules) s = rule.Replace(s, to);
        var top = Top.Match(s);
        if (top.Success) s = Top.Replace(s, "select", 1) + " LIMIT " + top.Groups[1].Value;
        // MariaDB wants the AUTO_INCREMENT column to be a key.
        var id = Identity.Match(s);
        if (id.Success && Regex.IsMatch(s, @"^\s*create\s+table\b", I) && !Regex.IsMatch(s, @"\bprimary\s+key\b", I))
        {
            int close = s.LastIndexOf(')');
            s = s[..close] + ", PRIMARY KEY (" + id.Groups[1].Value + ")" + s[close..];
        }
        return s;
    }
}
