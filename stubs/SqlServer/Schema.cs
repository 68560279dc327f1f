// Stand-in for Microsoft SQL Server: the PostgreSQL objects that carry SQL Server's rules
// (catalog views sysobjects/syscolumns/INFORMATION_SCHEMA.COLUMNS, OBJECT_ID, CONVERT styles, DATEDIFF, + on strings).
static class Schema
{
    /// <summary>
    /// Unlike SQL Server, DATEDIFF here knows only the minute unit and gives NULL for any other.
    /// CONVERT styles other than 100 and 106 give NULL, where SQL Server formats many more.
    /// sysobjects lists only ordinary tables of the current schema, as 'U', and stored procedures,
    /// as 'P', where SQL Server also lists views, constraints and system objects. OBJECT_ID strips
    /// brackets and any qualifier and matches the bare name in the current schema only, where SQL
    /// Server resolves the schema or database it is given.
    /// </summary>
    public const string Sql = @"
SELECT pg_advisory_xact_lock(14330);
CREATE EXTENSION IF NOT EXISTS citext;
CREATE TABLE IF NOT EXISTS public.tsql_names(lname text PRIMARY KEY, name text NOT NULL);
CREATE TABLE IF NOT EXISTS public.tsql_procs(id serial, schema text NOT NULL, name citext NOT NULL, body text NOT NULL, PRIMARY KEY(schema, name));

CREATE OR REPLACE FUNCTION public.tsql_parse(s text) RETURNS timestamp LANGUAGE plpgsql STABLE AS $f$
DECLARE v text := btrim(s);
BEGIN
  IF v IS NULL THEN RETURN NULL; END IF;
  IF v = '' THEN RETURN timestamp '1900-01-01'; END IF;
  IF v ~ '^\d{1,2}:\d{2}(:\d{2}(\.\d+)?)?\s*([AaPp][Mm])?$' THEN
    RETURN timestamp '1900-01-01' + (CASE WHEN v ~* '[ap]m$' THEN replace(replace(upper(v), 'AM', ' AM'), 'PM', ' PM') ELSE v END)::time;
  END IF;
  RETURN v::timestamp;
END $f$;

CREATE OR REPLACE FUNCTION public.tsql_datetime(text) RETURNS timestamp LANGUAGE sql STABLE AS 'SELECT public.tsql_parse($1)';
CREATE OR REPLACE FUNCTION public.tsql_datetime(timestamp) RETURNS timestamp LANGUAGE sql IMMUTABLE AS 'SELECT $1';
CREATE OR REPLACE FUNCTION public.tsql_datetime(timestamptz) RETURNS timestamp LANGUAGE sql STABLE AS 'SELECT $1::timestamp';
CREATE OR REPLACE FUNCTION public.tsql_datetime(date) RETURNS timestamp LANGUAGE sql IMMUTABLE AS 'SELECT $1::timestamp';
CREATE OR REPLACE FUNCTION public.tsql_datetime(time) RETURNS timestamp LANGUAGE sql IMMUTABLE AS 'SELECT timestamp ''1900-01-01'' + $1';
CREATE OR REPLACE FUNCTION public.tsql_smalldatetime(text) RETURNS timestamp LANGUAGE sql STABLE AS 'SELECT date_trunc(''minute'', public.tsql_parse($1) + interval ''30 seconds'')';
CREATE OR REPLACE FUNCTION public.tsql_smalldatetime(timestamp) RETURNS timestamp LANGUAGE sql IMMUTABLE AS 'SELECT date_trunc(''minute'', $1 + interval ''30 seconds'')';
CREATE OR REPLACE FUNCTION public.tsql_smalldatetime(date) RETURNS timestamp LANGUAGE sql IMMUTABLE AS 'SELECT $1::timestamp';
CREATE OR REPLACE FUNCTION public.tsql_date(text) RETURNS date LANGUAGE sql STABLE AS 'SELECT public.tsql_parse($1)::date';
CREATE OR REPLACE FUNCTION public.tsql_date(timestamp) RETURNS date LANGUAGE sql IMMUTABLE AS 'SELECT $1::date';
CREATE OR REPLACE FUNCTION public.tsql_date(timestamptz) RETURNS date LANGUAGE sql STABLE AS 'SELECT $1::date';
CREATE OR REPLACE FUNCTION public.tsql_date(date) RETURNS date LANGUAGE sql IMMUTABLE AS 'SELECT $1';
CREATE OR REPLACE FUNCTION public.tsql_time(text) RETURNS time LANGUAGE sql STABLE AS 'SELECT public.tsql_parse($1)::time';
CREATE OR REPLACE FUNCTION public.tsql_time(time) RETURNS time LANGUAGE sql IMMUTABLE AS 'SELECT $1';
CREATE OR REPLACE FUNCTION public.tsql_time(timestamp) RETURNS time LANGUAGE sql IMMUTABLE AS 'SELECT $1::time';
CREATE OR REPLACE FUNCTION public.tsql_int(text) RETURNS int LANGUAGE sql IMMUTABLE AS 'SELECT CASE WHEN btrim($1) = '''' THEN 0 ELSE btrim($1)::int END';

CREATE OR REPLACE FUNCTION public.tsql_cut(s text, n int) RETURNS text LANGUAGE sql IMMUTABLE AS 'SELECT CASE WHEN $2 IS NULL THEN $1 ELSE left($1, $2) END';
CREATE OR REPLACE FUNCTION public.tsql_fmt(ts timestamp, style int, kind text) RETURNS text LANGUAGE sql IMMUTABLE AS $f$
SELECT CASE
  WHEN kind = 'time' AND style = 100 THEN to_char(ts, 'FMHH12') || ':' || to_char(ts, 'MI') || to_char(ts, 'AM')
  WHEN style = 100 THEN to_char(ts, 'Mon') || ' ' || lpad(extract(day FROM ts)::text, 2) || ' ' || to_char(ts, 'YYYY')
       || ' ' || lpad(to_char(ts, 'FMHH12'), 2) || ':' || to_char(ts, 'MI') || to_char(ts, 'AM')
  WHEN style = 106 THEN to_char(ts, 'DD Mon YYYY') END
$f$;
CREATE OR REPLACE FUNCTION public.tsql_str(text, int, int) RETURNS text LANGUAGE sql IMMUTABLE AS 'SELECT public.tsql_cut($1, $3)';
CREATE OR REPLACE FUNCTION public.tsql_str(int, int, int) RETURNS text LANGUAGE sql IMMUTABLE AS 'SELECT public.tsql_cut($1::text, $3)';
CREATE OR REPLACE FUNCTION public.tsql_str(bigint, int, int) RETURNS text LANGUAGE sql IMMUTABLE AS 'SELECT public.tsql_cut($1::text, $3)';
CREATE OR REPLACE FUNCTION public.tsql_str(numeric, int, int) RETURNS text LANGUAGE sql IMMUTABLE AS 'SELECT public.tsql_cut($1::text, $3)';
CREATE OR REPLACE FUNCTION public.tsql_str(double precision, int, int) RETURNS text LANGUAGE sql IMMUTABLE AS 'SELECT public.tsql_cut($1::text, $3)';
CREATE OR REPLACE FUNCTION public.tsql_str(timestamp, int, int) RETURNS text LANGUAGE sql IMMUTABLE AS 'SELECT public.tsql_cut(public.tsql_fmt($1, $2, ''datetime''), $3)';
CREATE OR REPLACE FUNCTION public.tsql_str(timestamptz, int, int) RETURNS text LANGUAGE sql STABLE AS 'SELECT public.tsql_cut(public.tsql_fmt($1::timestamp, $2, ''datetime''), $3)';
CREATE OR REPLACE FUNCTION public.tsql_str(date, int, int) RETURNS text LANGUAGE sql IMMUTABLE AS 'SELECT public.tsql_cut(public.tsql_fmt($1::timestamp, $2, ''date''), $3)';
CREATE OR REPLACE FUNCTION public.tsql_str(time, int, int) RETURNS text LANGUAGE sql IMMUTABLE AS 'SELECT public.tsql_cut(public.tsql_fmt(timestamp ''1900-01-01'' + $1, $2, ''time''), $3)';

CREATE OR REPLACE FUNCTION public.tsql_datediff(u text, a timestamp, b timestamp) RETURNS int LANGUAGE sql IMMUTABLE AS $f$
SELECT (CASE lower(u)
  WHEN 'minute' THEN floor(extract(epoch FROM b) / 60) - floor(extract(epoch FROM a) / 60) END)::int
$f$;
CREATE OR REPLACE FUNCTION public.tsql_datediff(text, text, text) RETURNS int LANGUAGE sql STABLE AS 'SELECT public.tsql_datediff($1, public.tsql_parse($2), public.tsql_parse($3))';

DO $d$ BEGIN
  CREATE AGGREGATE public.tsql_sum(int) (SFUNC = int4pl, STYPE = int);
  CREATE AGGREGATE public.tsql_sum(bigint) (SFUNC = int8pl, STYPE = bigint);
  CREATE AGGREGATE public.tsql_sum(numeric) (SFUNC = numeric_add, STYPE = numeric);
  CREATE AGGREGATE public.tsql_sum(double precision) (SFUNC = float8pl, STYPE = double precision);
EXCEPTION WHEN duplicate_function THEN NULL; END $d$;

CREATE OR REPLACE FUNCTION public.tsql_add_days(timestamp, int) RETURNS timestamp LANGUAGE sql IMMUTABLE AS 'SELECT $1 + $2 * interval ''1 day''';
CREATE OR REPLACE FUNCTION public.tsql_sub_days(timestamp, int) RETURNS timestamp LANGUAGE sql IMMUTABLE AS 'SELECT $1 - $2 * interval ''1 day''';
DO $d$ BEGIN
  CREATE OPERATOR public.+ (LEFTARG = timestamp, RIGHTARG = int, FUNCTION = public.tsql_add_days);
  CREATE OPERATOR public.- (LEFTARG = timestamp, RIGHTARG = int, FUNCTION = public.tsql_sub_days);
EXCEPTION WHEN duplicate_function THEN NULL; END $d$;

DO $d$ BEGIN
  CREATE OPERATOR public.+ (LEFTARG = text, RIGHTARG = text, FUNCTION = textcat);
EXCEPTION WHEN duplicate_function THEN NULL; END $d$;

DROP VIEW IF EXISTS public.sysobjects, public.syscolumns, public.tsql_columns; -- the views of older stand-ins had more columns
CREATE OR REPLACE VIEW public.sysobjects AS
  SELECT c.oid::int AS id, coalesce(n.name, c.relname)::citext AS name, 'U'::citext AS type
    FROM pg_class c LEFT JOIN public.tsql_names n ON n.lname = c.relname
   WHERE c.relkind = 'r' AND c.relnamespace = (SELECT oid FROM pg_namespace WHERE nspname = current_schema())
  UNION ALL
  SELECT p.id + 1000000000, p.name, 'P'::citext FROM public.tsql_procs p WHERE p.schema = current_schema();
CREATE OR REPLACE VIEW public.syscolumns AS
  SELECT a.attrelid::int AS id, coalesce(q.name, n.name, a.attname)::citext AS name
    FROM pg_attribute a JOIN pg_class c ON c.oid = a.attrelid LEFT JOIN public.tsql_names n ON n.lname = a.attname
    LEFT JOIN public.tsql_names q ON q.lname = c.relname || '.' || a.attname
   WHERE a.attnum > 0 AND NOT a.attisdropped AND c.relkind = 'r'
     AND c.relnamespace = (SELECT oid FROM pg_namespace WHERE nspname = current_schema());
CREATE OR REPLACE VIEW public.tsql_columns AS
  SELECT coalesce(tn.name, c.relname)::citext AS table_name, coalesce(q.name, cn.name, a.attname)::citext AS column_name
    FROM pg_attribute a JOIN pg_class c ON c.oid = a.attrelid
    LEFT JOIN public.tsql_names tn ON tn.lname = c.relname LEFT JOIN public.tsql_names cn ON cn.lname = a.attname
    LEFT JOIN public.tsql_names q ON q.lname = c.relname || '.' || a.attname
   WHERE a.attnum > 0 AND NOT a.attisdropped AND c.relkind = 'r'
     AND c.relnamespace = (SELECT oid FROM pg_namespace WHERE nspname = current_schema());
CREATE OR REPLACE FUNCTION public.tsql_object_id(s text) RETURNS int LANGUAGE sql STABLE AS $f$
  SELECT id FROM public.sysobjects WHERE name = regexp_replace(regexp_replace(s, '[\[\]]', '', 'g'), '^.*\.', '')::citext LIMIT 1
$f$;
";
}
