-- SQL Server stand-in (stubs/SqlServer): the PostgreSQL objects that let the T-SQL the project sends run
-- where no token rewrite (TSql.cs) is needed. start.sh applies it to every stand-in database, as often as it
-- runs: everything here may be applied again.
SET client_min_messages = warning;
CREATE EXTENSION IF NOT EXISTS citext;   -- strings compare case-insensitively, as in SQL Server's default collation
CREATE SCHEMA IF NOT EXISTS dbo;
DO $$ BEGIN EXECUTE format('ALTER DATABASE %I SET search_path = dbo, public', current_database()); END $$;
DO $$ BEGIN CREATE DOMAIN dbo.tinyint AS smallint CHECK (VALUE BETWEEN 0 AND 255);
EXCEPTION WHEN duplicate_object THEN NULL; END $$;

-- bit columns are boolean: integers may be assigned to them (INSERT ... VALUES (1)).
UPDATE pg_cast SET castcontext = 'a' WHERE castsource = 'integer'::regtype AND casttarget = 'boolean'::regtype;

-- GETDATE(): the local time in datetime's 1/300 s steps.
CREATE OR REPLACE FUNCTION dbo.getdate() RETURNS timestamp(3) LANGUAGE sql VOLATILE AS
$$ SELECT date_trunc('second', t) + round(extract(microseconds FROM t) % 1000000 * 0.0003) * interval '1 second' / 300
   FROM (SELECT localtimestamp AS t) n $$;
CREATE OR REPLACE FUNCTION dbo.len(text) RETURNS integer LANGUAGE sql IMMUTABLE AS $$ SELECT length(rtrim($1)) $$;
CREATE OR REPLACE FUNCTION dbo.charindex(text, text) RETURNS integer LANGUAGE sql IMMUTABLE AS $$ SELECT strpos(lower($2), lower($1)) $$;
-- SCOPE_IDENTITY(): the identity the session generated last (NULL before any).
CREATE OR REPLACE FUNCTION dbo.scope_identity() RETURNS numeric LANGUAGE plpgsql VOLATILE AS
$$ BEGIN RETURN lastval(); EXCEPTION WHEN others THEN RETURN NULL; END $$;

-- DATEADD / DATEDIFF / DATEPART: TSql.cs passes the unit as a string ('day', 'month', 'year', 'hour', ...).
CREATE OR REPLACE FUNCTION dbo.dateadd(text, integer, timestamp) RETURNS timestamp(3) LANGUAGE sql IMMUTABLE AS
$$ SELECT $3 + $2 * ('1 ' || $1)::interval $$;
CREATE OR REPLACE FUNCTION dbo.dateadd(text, integer, text) RETURNS timestamp(3) LANGUAGE sql IMMUTABLE AS
$$ SELECT dbo.dateadd($1, $2, $3::timestamp) $$;
CREATE OR REPLACE FUNCTION dbo.datediff(text, timestamp, timestamp) RETURNS integer LANGUAGE sql IMMUTABLE AS
$$ SELECT (CASE $1
     WHEN 'year' THEN extract(year FROM $3) - extract(year FROM $2)
     WHEN 'month' THEN (extract(year FROM $3) - extract(year FROM $2)) * 12 + extract(month FROM $3) - extract(month FROM $2)
     WHEN 'day' THEN $3::date - $2::date
     ELSE floor(extract(epoch FROM date_trunc($1, $3) - date_trunc($1, $2))
                / CASE $1 WHEN 'week' THEN 604800 WHEN 'hour' THEN 3600 WHEN 'minute' THEN 60 ELSE 1 END)
   END)::integer $$;
CREATE OR REPLACE FUNCTION dbo.datediff(text, text, text) RETURNS integer LANGUAGE sql IMMUTABLE AS
$$ SELECT dbo.datediff($1, $2::timestamp, $3::timestamp) $$;
CREATE OR REPLACE FUNCTION dbo.datepart(text, timestamp) RETURNS integer LANGUAGE sql IMMUTABLE AS
$$ SELECT date_part($1, $2)::integer + CASE WHEN $1 = 'dow' THEN 1 ELSE 0 END $$;
CREATE OR REPLACE FUNCTION dbo.year(timestamp) RETURNS integer LANGUAGE sql IMMUTABLE AS $$ SELECT date_part('year', $1)::integer $$;
CREATE OR REPLACE FUNCTION dbo.month(timestamp) RETURNS integer LANGUAGE sql IMMUTABLE AS $$ SELECT date_part('month', $1)::integer $$;
CREATE OR REPLACE FUNCTION dbo.day(timestamp) RETURNS integer LANGUAGE sql IMMUTABLE AS $$ SELECT date_part('day', $1)::integer $$;

-- CONVERT(varchar, x, style): the date styles the code uses (112 = yyyyMMdd); strings and numbers as they are.
CREATE OR REPLACE FUNCTION dbo.tsql_style(timestamp, integer) RETURNS citext LANGUAGE sql IMMUTABLE AS
$$ SELECT to_char($1, CASE $2 WHEN 112 THEN 'YYYYMMDD' WHEN 23 THEN 'YYYY-MM-DD' WHEN 120 THEN 'YYYY-MM-DD HH24:MI:SS'
                            WHEN 121 THEN 'YYYY-MM-DD HH24:MI:SS.MS' WHEN 108 THEN 'HH24:MI:SS' ELSE 'Mon DD YYYY HH12:MIAM' END)::citext $$;
CREATE OR REPLACE FUNCTION dbo.tsql_style(text, integer) RETURNS citext LANGUAGE sql IMMUTABLE AS $$ SELECT $1::citext $$;
CREATE OR REPLACE FUNCTION dbo.tsql_style(numeric, integer) RETURNS citext LANGUAGE sql IMMUTABLE AS $$ SELECT $1::text::citext $$;

-- SUM: SQL Server sums ints as int, PostgreSQL as bigint (TSql.cs wraps SUM(...) in dbo.tsql_sum).
CREATE OR REPLACE FUNCTION dbo.tsql_sum(bigint) RETURNS integer LANGUAGE sql IMMUTABLE AS $$ SELECT $1::integer $$;
CREATE OR REPLACE FUNCTION dbo.tsql_sum(numeric) RETURNS numeric LANGUAGE sql IMMUTABLE AS $$ SELECT $1 $$;
CREATE OR REPLACE FUNCTION dbo.tsql_sum(double precision) RETURNS double precision LANGUAGE sql IMMUTABLE AS $$ SELECT $1 $$;
CREATE OR REPLACE FUNCTION dbo.tsql_sum(real) RETURNS real LANGUAGE sql IMMUTABLE AS $$ SELECT $1 $$;

-- A CASE mixing character and integer branches is typed int, as in SQL Server: TSql.cs wraps its branches in
-- dbo.tsql_case_int, which converts strings ('' and blanks to 0) and leaves other values as they are.
CREATE OR REPLACE FUNCTION dbo.tsql_case_int(citext) RETURNS integer LANGUAGE sql IMMUTABLE AS
$$ SELECT CASE WHEN btrim($1) = '' THEN 0 ELSE btrim($1)::integer END $$;
CREATE OR REPLACE FUNCTION dbo.tsql_case_int(text) RETURNS integer LANGUAGE sql IMMUTABLE AS $$ SELECT dbo.tsql_case_int($1::citext) $$;
CREATE OR REPLACE FUNCTION dbo.tsql_case_int(anyelement) RETURNS anyelement LANGUAGE sql IMMUTABLE AS $$ SELECT $1 $$;

-- bit compared with an integer ([LocalHotel] = 1), and + on strings.
CREATE OR REPLACE FUNCTION dbo.bool_eq_int(boolean, integer) RETURNS boolean LANGUAGE sql IMMUTABLE AS $$ SELECT $1 = ($2 <> 0) $$;
CREATE OR REPLACE FUNCTION dbo.int_eq_bool(integer, boolean) RETURNS boolean LANGUAGE sql IMMUTABLE AS $$ SELECT ($1 <> 0) = $2 $$;
CREATE OR REPLACE FUNCTION dbo.bool_ne_int(boolean, integer) RETURNS boolean LANGUAGE sql IMMUTABLE AS $$ SELECT $1 <> ($2 <> 0) $$;
CREATE OR REPLACE FUNCTION dbo.int_ne_bool(integer, boolean) RETURNS boolean LANGUAGE sql IMMUTABLE AS $$ SELECT ($1 <> 0) <> $2 $$;
CREATE OR REPLACE FUNCTION dbo.citext_cat(citext, citext) RETURNS citext LANGUAGE sql IMMUTABLE AS $$ SELECT ($1::text || $2::text)::citext $$;
DO $$ DECLARE d text; BEGIN
  FOREACH d IN ARRAY ARRAY[
    'dbo.= (LEFTARG = boolean, RIGHTARG = integer, FUNCTION = dbo.bool_eq_int)',
    'dbo.= (LEFTARG = integer, RIGHTARG = boolean, FUNCTION = dbo.int_eq_bool)',
    'dbo.<> (LEFTARG = boolean, RIGHTARG = integer, FUNCTION = dbo.bool_ne_int)',
    'dbo.<> (LEFTARG = integer, RIGHTARG = boolean, FUNCTION = dbo.int_ne_bool)',
    'dbo.+ (LEFTARG = text, RIGHTARG = text, FUNCTION = textcat)',
    'dbo.+ (LEFTARG = citext, RIGHTARG = citext, FUNCTION = dbo.citext_cat)']
  LOOP
    BEGIN EXECUTE 'CREATE OPERATOR ' || d; EXCEPTION WHEN duplicate_function OR duplicate_object THEN NULL; END;
  END LOOP;
END $$;
